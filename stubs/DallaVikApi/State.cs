// Stand-in for the DallaVik API server: the members' state (accounts, tokens, their data, links), in memory and optionally saved to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace DallaVikApi
{
    public class Member
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public string Role { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string YearOfBirth { get; set; }
        public bool ProfileSetupComplete { get; set; }
        public bool UseMaleAudioModules { get; set; }
        public bool DataResearchConsented { get; set; }
        public bool EmailMarketingSubscribed { get; set; }
        public int AcceptedTermsVersion { get; set; }
        public DateTime Registered { get; set; }
        public List<int> InterestNodeIds { get; set; } = new List<int>();
        public List<MeasurementEntry> Measurements { get; set; } = new List<MeasurementEntry>();
        public List<AnswerSet> AnswerSets { get; set; } = new List<AnswerSet>();
        public List<AppointmentEntry> Appointments { get; set; } = new List<AppointmentEntry>();
        public Dictionary<int, DateTime> Favourites { get; set; } = new Dictionary<int, DateTime>();

        public string Name => $"{FirstName} {LastName}".Trim();
    }

    public class MeasurementEntry
    {
        public int Id { get; set; }
        public int MeasurementNodeId { get; set; }
        public double MeasurementValueInputted { get; set; }
        public DateTime MeasurementDate { get; set; }
        public DateTime DateUpdated { get; set; }
    }

    public class AnswerSet
    {
        public int Id { get; set; }
        public int UmbracoQuestionnaireNodeId { get; set; }
        public DateTime DateSubmitted { get; set; }
        public List<QuestionAnswer> QuestionAnswers { get; set; } = new List<QuestionAnswer>();
    }

    public class QuestionAnswer
    {
        public int UmbracoQuestionNodeId { get; set; }
        public int Answer { get; set; }
    }

    public class AppointmentEntry
    {
        public int Id { get; set; }
        public DateTime AppointmentDate { get; set; }
        public int LocationId { get; set; }
        public int TypeId { get; set; }
    }

    public class MemberLink
    {
        public string Id { get; set; }
        public int MemberRequestingId { get; set; }
        // 0 while the other party has not registered (a pseudo member known by name and e-mail).
        public int MemberApprovingId { get; set; }
        public string InvitedName { get; set; }
        public string InvitedEmail { get; set; }
        public int ApprovalStatus { get; set; }
        public bool RejectionShown { get; set; }
        public bool Deleted { get; set; }
        public DateTime Requested { get; set; }
    }

    public class Token
    {
        public string Value { get; set; }
        public int MemberId { get; set; }
        public DateTime Expires { get; set; }
        // The refresh token an access token was issued with, so both go together.
        public string Pair { get; set; }
    }

    public class SentEmail
    {
        public DateTime Sent { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class StateData
    {
        public int NextId { get; set; } = 1;
        public List<Member> Members { get; set; } = new List<Member>();
        public List<MemberLink> Links { get; set; } = new List<MemberLink>();
        public List<Token> AccessTokens { get; set; } = new List<Token>();
        public List<Token> RefreshTokens { get; set; } = new List<Token>();
        public List<SentEmail> Emails { get; set; } = new List<SentEmail>();
    }

    /// <summary>All state behind one lock; every change is saved when a data folder is given.</summary>
    public class Store
    {
        private readonly string _file;
        public readonly object Lock = new object();
        public StateData Data { get; private set; } = new StateData();

        public Store(string dataDirectory)
        {
            if (string.IsNullOrEmpty(dataDirectory))
            {
                return;
            }
            Directory.CreateDirectory(dataDirectory);
            _file = Path.Combine(dataDirectory, "state.json");
            if (File.Exists(_file))
            {
                Data = JsonSerializer.Deserialize<StateData>(File.ReadAllText(_file)) ?? new StateData();
            }
        }

        public int NewId() => Data.NextId++;

        public void Save()
        {
            if (_file != null)
            {
                File.WriteAllText(_file, JsonSerializer.Serialize(Data));
            }
        }

        public Member FindByEmail(string email) =>
            Data.Members.FirstOrDefault(m => string.Equals(m.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public Member FindById(int id) => Data.Members.FirstOrDefault(m => m.Id == id);

        public Member MemberForAccessToken(string token)
        {
            var t = Data.AccessTokens.FirstOrDefault(a => a.Value == token);
            return t != null && t.Expires > DateTime.UtcNow ? FindById(t.MemberId) : null;
        }

        public void RevokeTokens(int memberId, string keepRefreshToken = null)
        {
            Data.AccessTokens.RemoveAll(t => t.MemberId == memberId && (keepRefreshToken == null || t.Pair != keepRefreshToken));
            Data.RefreshTokens.RemoveAll(t => t.MemberId == memberId && t.Value != keepRefreshToken);
        }

        public void SendEmail(string to, string subject, string body)
        {
            Data.Emails.Add(new SentEmail { Sent = DateTime.UtcNow, To = to, Subject = subject, Body = body });
            Console.WriteLine($"[e-mail] to {to}: {subject}\n    {body}");
        }

        public static string HashPassword(string password)
        {
            var salt = RandomNumberGenerator.GetBytes(16);
            var hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash);
        }

        public static bool CheckPassword(string password, string stored)
        {
            if (password == null || stored == null)
            {
                return false;
            }
            var parts = stored.Split(':');
            var hash = Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(parts[0]), 10000, HashAlgorithmName.SHA256, 32);
            return CryptographicOperations.FixedTimeEquals(hash, Convert.FromBase64String(parts[1]));
        }

        public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
    }
}
