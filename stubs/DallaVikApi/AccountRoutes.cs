// Stand-in for the DallaVik API server: accounts, tokens, profile, consents, terms and the links between members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace DallaVikApi
{
    public partial class Api
    {
        const string Roles = "Patient|Carer";

        void MapAccountRoutes(IEndpointRouteBuilder app)
        {
            app.MapPost("/umbraco/oauth/token", TokenAsync);
            app.MapPost("/umbraco/api/member/registermember", Handle(Register, open: true));
            app.MapPost("/umbraco/api/member/ForgotPassword", Handle(ForgotPassword, open: true));
            app.MapPost("/umbraco/api/account/logout", Handle(Logout));
            app.MapPost("/umbraco/api/member/UpdatePassword", Handle(ChangePassword));
            app.MapPost("/umbraco/api/member/DeleteAccount", Handle(DeleteAccount));
            app.MapGet("/umbraco/api/member/exportdata", Handle(ExportCsv));
            app.MapGet("/umbraco/api/member/HasAcceptedLatestTerms", Handle(r => Ok(r.Member.AcceptedTermsVersion >= Content.TermsVersion)));
            app.MapPost("/umbraco/api/member/AcceptLatestTerms", Handle(r =>
            {
                r.Member.AcceptedTermsVersion = Content.TermsVersion;
                r.Member.EmailMarketingSubscribed = Flag(r.Body, "SubscribeToEmailMarketing");
                return Ok(true);
            }));

            app.MapGet("/umbraco/api/member/getpersonaldetails", Handle(r => Ok(Profile(r.Member))));
            app.MapPost("/umbraco/api/member/submitprofilesetup", Handle(SubmitProfile));
            app.MapPost("/umbraco/api/member/SetDataResearchConsent", Handle(r =>
            {
                r.Member.DataResearchConsented = Flag(r.Body, "Consented");
                return Ok(true);
            }));
            app.MapPost("/umbraco/api/member/SetEmailMarketingConsent", Handle(r =>
            {
                r.Member.EmailMarketingSubscribed = Flag(r.Body, "SubscribeToEmailMarketing");
                return Ok(true);
            }));
            app.MapPost("/umbraco/api/member/SetProfileSetupComplete", Handle(r =>
            {
                r.Member.ProfileSetupComplete = true;
                return Ok(true);
            }));
            app.MapGet("/umbraco/api/InterestsMedicalDb/GetMemberInterests", Handle(r => Ok(new { r.Member.InterestNodeIds })));
            app.MapPost("/umbraco/api/InterestsMedicalDb/SetInterests", Handle(SetInterests));

            app.MapGet("/umbraco/api/memberlink/GetLastExistingMemberLink", Handle(r => Ok(LinkView(LastLink(r.Member), r.Member))));
            app.MapPost("/umbraco/api/memberlink/CreateMemberLink", Handle(CreateLink));
            app.MapPost("/umbraco/api/memberlink/ApproveMemberLink/{id}", Handle(r => Decide(r, approve: true)));
            app.MapPost("/umbraco/api/memberlink/RejectMemberLink/{id}", Handle(r => Decide(r, approve: false)));
            app.MapDelete("/umbraco/api/memberlink/DeleteMemberLink/{id}", Handle(DeleteLink));
            app.MapPost("/umbraco/api/memberlink/SetMemberLinkRejectionFlagAsShown/{id}", Handle(r =>
            {
                var link = LiveLink(r.RouteText("id"));
                if (link == null || link.MemberRequestingId != r.Member.Id)
                {
                    return Results.NotFound();
                }
                link.RejectionShown = true;
                return Ok(true);
            }));
        }

        // The OAuth token endpoint: the password grant and the refresh_token grant, form-encoded.
        async Task TokenAsync(HttpContext ctx)
        {
            var form = await ctx.Request.ReadFormAsync();
            object body;
            var status = 200;
            lock (Store.Lock)
            {
                var grant = form["grant_type"].ToString();
                Member member = null;
                string refresh = null;
                if (string.IsNullOrEmpty(form["client_id"]))
                {
                    body = Error("invalid_client", "The client id is missing.");
                }
                else if (grant == "password")
                {
                    member = Store.FindByEmail(form["username"]);
                    body = member != null && Store.CheckPassword(form["password"], member.PasswordHash)
                        ? null : Error("invalid_grant", "The user name or password is incorrect.");
                }
                else if (grant == "refresh_token")
                {
                    var token = Store.Data.RefreshTokens.FirstOrDefault(t => t.Value == form["refresh_token"].ToString() && t.Expires > DateTime.UtcNow);
                    member = token == null ? null : Store.FindById(token.MemberId);
                    refresh = member == null ? null : token.Value;
                    body = member != null ? null : Error("invalid_grant", "The refresh token is invalid or expired.");
                }
                else
                {
                    body = Error("unsupported_grant_type", "The grant type is not supported.");
                }

                if (body == null)
                {
                    if (refresh == null)
                    {
                        refresh = Store.NewToken();
                        Store.Data.RefreshTokens.Add(new Token { Value = refresh, MemberId = member.Id, Expires = DateTime.UtcNow.AddSeconds(Options.RefreshTokenSeconds) });
                    }
                    var issued = DateTime.UtcNow;
                    var access = new Token { Value = Store.NewToken(), MemberId = member.Id, Expires = issued.AddSeconds(Options.TokenSeconds), Pair = refresh };
                    Store.Data.AccessTokens.RemoveAll(t => t.Expires < issued);
                    Store.Data.AccessTokens.Add(access);
                    Store.Save();
                    body = new Dictionary<string, object>
                    {
                        ["access_token"] = access.Value,
                        ["token_type"] = "bearer",
                        ["expires_in"] = Options.TokenSeconds,
                        ["refresh_token"] = refresh,
                        ["as:client_id"] = form["client_id"].ToString(),
                        ["userId"] = member.Id,
                        ["role"] = member.Role,
                        [".issued"] = issued,
                        [".expires"] = access.Expires
                    };
                    ctx.Response.Headers.SetCookie = $"DallaVikSession={access.Value.Substring(0, 16)}; path=/; HttpOnly";
                }
                else
                {
                    status = 400;
                }
            }
            await Results.Json(body, Json, statusCode: status).ExecuteAsync(ctx);
        }

        static object Error(string error, string description) =>
            new Dictionary<string, string> { ["error"] = error, ["error_description"] = description };

        IResult Register(Req r)
        {
            var email = Str(r.Body, "Email")?.Trim();
            var password = Str(r.Body, "Password");
            if (!IsEmail(email) || string.IsNullOrEmpty(password) || !Flag(r.Body, "TermsAccepted"))
            {
                return Bad("e-mail, password and accepted terms are required");
            }
            if (Store.FindByEmail(email) != null)
            {
                return Bad("the e-mail is registered already");
            }

            // An invitation's link is joined by its id or, failing that, by the invited e-mail.
            var linkId = Str(r.Body, "LinkId");
            var link = Store.Data.Links.FirstOrDefault(l => !l.Deleted && l.MemberApprovingId == 0
                && (string.IsNullOrEmpty(linkId) ? string.Equals(l.InvitedEmail, email, StringComparison.OrdinalIgnoreCase) : l.Id == linkId));
            var role = Roles.Split('|').FirstOrDefault(x => x.Equals(Str(r.Body, "MemberType"), StringComparison.OrdinalIgnoreCase));
            if (role == null && link != null)
            {
                role = Store.FindById(link.MemberRequestingId)?.Role == "Carer" ? "Patient" : "Carer";
            }
            if (role == null)
            {
                return Bad("unknown member type");
            }

            var member = new Member
            {
                Id = Store.NewId(),
                Email = email,
                PasswordHash = Store.HashPassword(password),
                Role = role,
                FirstName = Str(r.Body, "FirstName"),
                LastName = Str(r.Body, "LastName"),
                DataResearchConsented = Flag(r.Body, "DataResearchConsented"),
                EmailMarketingSubscribed = Flag(r.Body, "SubscribeToEmailMarketing"),
                AcceptedTermsVersion = Content.TermsVersion,
                Registered = DateTime.UtcNow
            };
            Store.Data.Members.Add(member);
            if (link != null)
            {
                link.MemberApprovingId = member.Id;
            }
            Store.SendEmail(email, "Welcome to DallaVik",
                $"Please confirm your e-mail address: {Options.AppLinkBase}?action=verify&email={WebUtility.UrlEncode(email)}");
            return Ok(true);
        }

        IResult ForgotPassword(Req r)
        {
            var member = Store.FindByEmail(Str(r.Body, "Email"));
            if (member != null)
            {
                Store.SendEmail(member.Email, "Reset your DallaVik password",
                    $"{Options.AppLinkBase}?action=forgottenpassword&email={WebUtility.UrlEncode(member.Email)}&token={Store.NewToken()}");
            }
            return Ok(true);
        }

        IResult Logout(Req r)
        {
            var pair = Store.Data.AccessTokens.FirstOrDefault(t => t.Value == r.AccessToken)?.Pair;
            Store.Data.AccessTokens.RemoveAll(t => t.Value == r.AccessToken || (pair != null && t.Pair == pair));
            Store.Data.RefreshTokens.RemoveAll(t => t.Value == pair);
            return Ok(true);
        }

        // The new password signs out every other session of the member.
        IResult ChangePassword(Req r)
        {
            var password = Str(r.Body, "Password");
            if (string.IsNullOrEmpty(password))
            {
                return Bad("a password is required");
            }
            r.Member.PasswordHash = Store.HashPassword(password);
            Store.RevokeTokens(r.Member.Id, Store.Data.AccessTokens.First(t => t.Value == r.AccessToken).Pair);
            return Ok(true);
        }

        IResult DeleteAccount(Req r)
        {
            var member = r.Member;
            Store.Data.Members.Remove(member);
            Store.RevokeTokens(member.Id);
            foreach (var link in Store.Data.Links.Where(l => l.MemberRequestingId == member.Id || l.MemberApprovingId == member.Id))
            {
                link.Deleted = true;
            }
            Console.WriteLine($"[account] member {member.Id} ({member.Email}) deleted");
            return Ok(true);
        }

        object Profile(Member m) => new
        {
            m.Id,
            m.FirstName,
            m.LastName,
            m.ProfileSetupComplete,
            m.UseMaleAudioModules,
            m.Gender,
            m.YearOfBirth,
            m.Role,
            m.DataResearchConsented,
            m.EmailMarketingSubscribed
        };

        IResult SubmitProfile(Req r)
        {
            var details = r.Body?["PersonalDetails"];
            if (details == null)
            {
                return Bad("PersonalDetails is required");
            }
            var m = r.Member;
            m.FirstName = Str(details, "FirstName") ?? m.FirstName;
            m.LastName = Str(details, "LastName") ?? m.LastName;
            m.Gender = Str(details, "Gender") ?? m.Gender;
            m.YearOfBirth = Str(details, "YearOfBirth") ?? m.YearOfBirth;
            return Ok(true);
        }

        IResult SetInterests(Req r)
        {
            var ids = r.Body?["InterestNodeIds"]?.AsArray().Select(i => i.GetValue<int>()).Distinct().ToList();
            var known = Content.Interests(Content.DefaultLanguage).Select(i => i.Id).ToList();
            if (ids == null || ids.Any(i => !known.Contains(i)))
            {
                return Bad("unknown interest");
            }
            r.Member.InterestNodeIds = ids;
            return Ok(true);
        }

        MemberLink LiveLink(string id) => Store.Data.Links.FirstOrDefault(l => l.Id == id && !l.Deleted);

        MemberLink LastLink(Member m) => Store.Data.Links
            .Where(l => !l.Deleted && (l.MemberRequestingId == m.Id || l.MemberApprovingId == m.Id))
            .OrderByDescending(l => l.Requested).FirstOrDefault();

        // The link as the viewer sees it: the other party is the one who is not the viewer.
        object LinkView(MemberLink link, Member viewer)
        {
            if (link == null)
            {
                return null;
            }
            var other = Store.FindById(link.MemberRequestingId == viewer.Id ? link.MemberApprovingId : link.MemberRequestingId);
            return new
            {
                link.Id,
                link.MemberRequestingId,
                link.MemberApprovingId,
                link.ApprovalStatus,
                OtherPartyMemberName = other == null ? link.InvitedName : string.IsNullOrWhiteSpace(other.Name) ? other.Email : other.Name,
                OtherPartyMemberEmail = other?.Email ?? link.InvitedEmail,
                OtherPartyIsPseudoMember = other == null,
                ShowRejectedNotificationMessage = link.ApprovalStatus == 2 && link.MemberRequestingId == viewer.Id && !link.RejectionShown
            };
        }

        // A new request replaces the member's earlier links; an unknown e-mail gets an invitation to register.
        IResult CreateLink(Req r)
        {
            var email = Str(r.Body, "Email")?.Trim();
            var name = Str(r.Body, "Name")?.Trim();
            if (!IsEmail(email) || string.IsNullOrEmpty(name) || email.Equals(r.Member.Email, StringComparison.OrdinalIgnoreCase))
            {
                return Bad("a name and another member's e-mail are required");
            }
            foreach (var old in Store.Data.Links.Where(l => !l.Deleted && (l.MemberRequestingId == r.Member.Id || l.MemberApprovingId == r.Member.Id)))
            {
                old.Deleted = true;
            }
            var other = Store.FindByEmail(email);
            var link = new MemberLink
            {
                Id = Guid.NewGuid().ToString(),
                MemberRequestingId = r.Member.Id,
                MemberApprovingId = other?.Id ?? 0,
                InvitedName = name,
                InvitedEmail = email,
                Requested = DateTime.UtcNow
            };
            Store.Data.Links.Add(link);
            var from = string.IsNullOrWhiteSpace(r.Member.Name) ? r.Member.Email : r.Member.Name;
            Store.SendEmail(email, $"{from} would like to link accounts on DallaVik", other != null
                ? $"{Options.AppLinkBase}?action=link&linkid={link.Id}"
                : $"{Options.AppLinkBase}?action=register&email={WebUtility.UrlEncode(email)}&linkid={link.Id}");
            return Ok(true);
        }

        IResult Decide(Req r, bool approve)
        {
            var link = LiveLink(r.RouteText("id"));
            if (link == null || link.MemberApprovingId != r.Member.Id)
            {
                return Results.NotFound();
            }
            if (link.ApprovalStatus != 0)
            {
                return Bad("the link is decided already");
            }
            link.ApprovalStatus = approve ? 1 : 2;
            var requester = Store.FindById(link.MemberRequestingId);
            if (requester != null)
            {
                Store.SendEmail(requester.Email, approve ? "Your link request was approved" : "Your link request was declined",
                    $"{r.Member.Name} ({r.Member.Email}) has {(approve ? "approved" : "declined")} your request.");
            }
            return Ok(true);
        }

        IResult DeleteLink(Req r)
        {
            var link = LiveLink(r.RouteText("id"));
            if (link == null || (link.MemberRequestingId != r.Member.Id && link.MemberApprovingId != r.Member.Id))
            {
                return Results.NotFound();
            }
            link.Deleted = true;
            return Ok(true);
        }

        IResult ExportCsv(Req r)
        {
            var m = r.Member;
            var lang = r.Lang;
            var csv = new StringBuilder();
            void Row(params object[] cells) => csv.AppendLine(string.Join(",", cells.Select(c =>
            {
                var s = c is DateTime d ? d.ToString("yyyy-MM-dd HH:mm") : Convert.ToString(c, System.Globalization.CultureInfo.InvariantCulture) ?? "";
                return s.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            })));

            Row("Section", "Field", "Value");
            Row("Profile", "Email", m.Email);
            Row("Profile", "First name", m.FirstName);
            Row("Profile", "Last name", m.LastName);
            Row("Profile", "Role", m.Role);
            Row("Profile", "Gender", m.Gender);
            Row("Profile", "Year of birth", m.YearOfBirth);
            Row("Profile", "Research data consent", m.DataResearchConsented);
            Row("Profile", "E-mail marketing", m.EmailMarketingSubscribed);
            var interests = Content.Interests(lang);
            foreach (var id in m.InterestNodeIds)
            {
                Row("Interest", id, interests.FirstOrDefault(i => i.Id == id)?.DisplayText);
            }
            csv.AppendLine();
            Row("Measurement date", "Measurement", "Value", "Unit");
            foreach (var e in m.Measurements.OrderBy(e => e.MeasurementDate))
            {
                var measurement = Content.Measurement(e.MeasurementNodeId);
                Row(e.MeasurementDate, Content.Text(measurement?["DisplayName"], lang), e.MeasurementValueInputted, Content.Text(measurement?["UnitOfMeasurementSymbol"], lang));
            }
            csv.AppendLine();
            Row("Questionnaire date", "Questionnaire", "Question", "Answer");
            foreach (var set in m.AnswerSets.OrderBy(s => s.DateSubmitted))
            {
                var questionnaire = Content.QuestionnaireById(set.UmbracoQuestionnaireNodeId);
                var questions = questionnaire?["Sections"].AsArray().SelectMany(s => s["Questions"].AsArray()).ToList();
                foreach (var a in set.QuestionAnswers)
                {
                    var question = questions?.FirstOrDefault(q => Content.Id(q) == a.UmbracoQuestionNodeId);
                    Row(set.DateSubmitted, Content.Text(questionnaire?["Name"], lang), Content.Text(question?["QuestionText"], lang), a.Answer);
                }
            }
            csv.AppendLine();
            Row("Appointment date", "Type", "Location");
            var types = Content.AppointmentChoices("Types", lang);
            var locations = Content.AppointmentChoices("Locations", lang);
            foreach (var a in m.Appointments.OrderBy(a => a.AppointmentDate))
            {
                Row(a.AppointmentDate, types.FirstOrDefault(t => t.Id == a.TypeId).DisplayText, locations.FirstOrDefault(l => l.Id == a.LocationId).DisplayText);
            }
            return Results.Text(csv.ToString(), "text/csv", Encoding.UTF8);
        }
    }
}
