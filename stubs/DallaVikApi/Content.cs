// Stand-in for the DallaVik API server: the content read fresh from the JSON data files in its Data folder on each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DallaVikApi
{
    public record Interest(int Id, string DisplayText, string IconClass);

    public class Content
    {
        public const string DefaultLanguage = "en-GB";
        private readonly string _dir;

        public Content(string directory)
        {
            _dir = directory;
        }

        public JsonNode Read(string name)
        {
            var path = Path.Combine(_dir, name + ".json");
            return File.Exists(path)
                ? JsonNode.Parse(File.ReadAllText(path), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })
                : null;
        }

        JsonArray List(string name) => Read(name)?.AsArray() ?? new JsonArray();

        /// <summary>A language that has a dictionary file, matched without case; else the same language's first file; else en-GB.</summary>
        public string Language(string code)
        {
            var known = Directory.GetFiles(_dir, "dictionary.*.json")
                .Select(f => Path.GetFileNameWithoutExtension(f).Substring("dictionary.".Length)).ToList();
            code = (code ?? "").Replace('_', '-');
            var prefix = code.Split('-')[0] + "-";
            return known.FirstOrDefault(k => k.Equals(code, StringComparison.OrdinalIgnoreCase))
                ?? (DefaultLanguage.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? DefaultLanguage : null)
                ?? known.FirstOrDefault(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                ?? DefaultLanguage;
        }

        /// <summary>A text is a plain string or an object of texts by language code.</summary>
        public static string Text(JsonNode node, string lang)
        {
            if (node is JsonObject o)
            {
                return (o[lang] ?? o[DefaultLanguage] ?? o.First().Value)?.ToString();
            }
            return node?.ToString();
        }

        static int Int(JsonNode n, string name) => n[name]?.GetValue<int>() ?? 0;

        static bool Bool(JsonNode n, string name) => n[name]?.GetValue<bool>() ?? false;

        static DateTime Date(JsonNode n, string name) =>
            DateTime.SpecifyKind(DateTime.Parse(n[name].ToString(), System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc);

        public int TermsVersion => Int(Read("settings"), "TermsVersion");

        public int RecommendedArticleCount => Int(Read("settings"), "RecommendedArticleCount");

        public Dictionary<string, string> Dictionary(string lang)
        {
            var items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var file in new[] { DefaultLanguage, lang }.Distinct())
            {
                if (Read("dictionary." + file) is JsonObject o)
                {
                    foreach (var kv in o)
                    {
                        items[kv.Key] = kv.Value?.ToString();
                    }
                }
            }
            return items;
        }

        public IEnumerable<JsonNode> Pages() => List("pages");

        public IEnumerable<object> CorePages(string lang) => Pages().Select(p => new
        {
            DocTypeName = p["DocTypeName"]?.ToString(),
            Title = Text(p["Title"], lang),
            SubTitle = Text(p["SubTitle"], lang),
            NodeId = Int(p, "Id")
        });

        public IEnumerable<JsonNode> Articles() => List("articles");

        public JsonNode Article(int id) => Articles().FirstOrDefault(a => Int(a, "Id") == id);

        public JsonNode Page(int id) => Pages().FirstOrDefault(a => Int(a, "Id") == id);

        public static bool IsRecommended(JsonNode n) => Bool(n, "Recommended");

        public static int SortOrder(JsonNode n) => Int(n, "SortOrder");

        public static int Id(JsonNode n) => Int(n, "Id");

        IEnumerable<object> Tags(JsonNode item, string lang)
        {
            var tags = List("tags");
            return (item["Tags"]?.AsArray() ?? new JsonArray()).Select(t => t.GetValue<int>())
                .Select(id => tags.FirstOrDefault(t => Int(t, "Id") == id))
                .Where(t => t != null)
                .Select(t => new { Id = Int(t, "Id"), DisplayText = Text(t["DisplayText"], lang) })
                .ToList();
        }

        public object ArticlePreview(JsonNode a, string lang, string host, bool isFavourite) => new
        {
            Id = Int(a, "Id"),
            ImageId = Int(a, "Id") + 5000,
            ImageUrlSrc = host + "media/images/" + a["Image"] + ".png",
            TeaserImageCrops = new[] { new { Alias = "teaser", Width = 600, Height = 400 } },
            CreatedDate = Date(a, "Created"),
            TeaserDescription = Text(a["Teaser"], lang),
            SortOrder = Int(a, "SortOrder"),
            ArticleReadLength = Text(a["ReadLength"], lang),
            TeaserTitle = Text(a["Title"], lang),
            Url = "/articles/" + Int(a, "Id") + "/",
            IsFavourited = isFavourite,
            ContentTags = Tags(a, lang)
        };

        /// <summary>An article or a content page as ArticleResponse.</summary>
        public object ArticleBody(JsonNode a, string lang, string host) => new
        {
            Id = Int(a, "Id"),
            HeaderModel = new
            {
                Title = Text(a["Title"], lang),
                Introduction = Text(a["Introduction"], lang),
                HeroImageUrl = a["Image"] == null ? "" : host + "media/images/" + a["Image"] + ".png",
                HeroVideoEmbed = "",
                ArticleReadTime = Text(a["ReadLength"], lang) ?? "",
                DateCreated = a["Created"] == null ? DateTime.MinValue : Date(a, "Created")
            },
            PageContent = Text(a["Content"], lang)
        };

        public IEnumerable<JsonNode> Modules() => List("modules");

        public object Module(JsonNode m, string lang, bool isFavourite, DateTime? dateFavourited) => new
        {
            Id = Int(m, "Id"),
            Title = Text(m["Title"], lang),
            Description = Text(m["Description"], lang),
            AudioFiles = m["Audio"].AsArray().Select(f => new
            {
                AudioFileUrl = "/media/audio/" + Int(f, "MediaId") + ".wav",
                IsMaleAudio = Bool(f, "IsMale"),
                FileDurationInSeconds = (double)Int(f, "Seconds"),
                AudioFileVersion = Int(f, "Version"),
                MediaId = Int(f, "MediaId")
            }).ToList(),
            IsFavourited = isFavourite,
            DateFavourited = dateFavourited,
            ContentTags = Tags(m, lang),
            SortOrder = Int(m, "SortOrder"),
            IsRecommended = Bool(m, "Recommended")
        };

        /// <summary>Seconds of audio for a media id, or -1 when no module has it.</summary>
        public int AudioSeconds(int mediaId) =>
            Modules().SelectMany(m => m["Audio"].AsArray()).Where(f => Int(f, "MediaId") == mediaId)
                .Select(f => Int(f, "Seconds")).DefaultIfEmpty(-1).First();

        /// <summary>Quotes up to now; a quote dated later waits for its day.</summary>
        public IEnumerable<JsonNode> Quotes() => List("quotes").Where(q => Date(q, "QuoteDate") <= DateTime.UtcNow);

        public Dictionary<string, object> Quote(JsonNode q, string lang, DateTime? dateFavourited)
        {
            var quote = new Dictionary<string, object>
            {
                ["Id"] = Int(q, "Id"),
                ["QuoteText"] = Text(q["QuoteText"], lang),
                ["Quotee"] = Text(q["Quotee"], lang),
                ["QuoteDate"] = Date(q, "QuoteDate"),
                ["IsFavourited"] = dateFavourited.HasValue
            };
            if (dateFavourited.HasValue)
            {
                quote["DateFavourited"] = dateFavourited.Value;
            }
            return quote;
        }

        public bool IsContentNode(int id) =>
            Article(id) != null || Modules().Any(m => Int(m, "Id") == id) || List("quotes").Any(q => Int(q, "Id") == id);

        public IEnumerable<object> MeasurementGroups(string lang) => List("measurements").Select(g => new
        {
            Id = Int(g, "Id"),
            DisplayName = Text(g["DisplayName"], lang),
            Abbreviation = Text(g["Abbreviation"], lang),
            AllMeasurementsRequired = Bool(g, "AllMeasurementsRequired"),
            Colour = g["Colour"]?.ToString(),
            UseLightTextForAbbreviation = Bool(g, "UseLightTextForAbbreviation"),
            DisplayMeasurementsOnSingleChart = Bool(g, "DisplayMeasurementsOnSingleChart"),
            Measurements = g["Measurements"].AsArray().Select(m => new
            {
                Id = Int(m, "Id"),
                DisplayName = Text(m["DisplayName"], lang),
                LineColor = m["LineColor"]?.ToString(),
                MinimumValue = m["MinimumValue"].GetValue<double>(),
                MaximumValue = m["MaximumValue"].GetValue<double>(),
                UnitOfMeasurementSymbol = Text(m["UnitOfMeasurementSymbol"], lang),
                Abbreviation = Text(m["Abbreviation"], lang)
            }).ToList()
        }).ToList();

        public JsonNode Measurement(int id) =>
            List("measurements").SelectMany(g => g["Measurements"].AsArray()).FirstOrDefault(m => Int(m, "Id") == id);

        /// <summary>"Qol" or "Hlq".</summary>
        public JsonNode Questionnaire(string name) => Read("questionnaires")?[name];

        public JsonNode QuestionnaireById(int id) =>
            new[] { Questionnaire("Qol"), Questionnaire("Hlq") }.FirstOrDefault(q => q != null && Int(q, "Id") == id);

        public object QuestionnaireResponse(JsonNode q, string lang) => new
        {
            Id = Int(q, "Id"),
            Sections = q["Sections"].AsArray().Select(s => new
            {
                Id = Int(s, "Id"),
                SectionText = Text(s["SectionText"], lang),
                CarerSectionText = Text(s["CarerSectionText"], lang),
                Order = Int(s, "Order"),
                Questions = s["Questions"].AsArray().Select(x => new
                {
                    Id = Int(x, "Id"),
                    QuestionText = Text(x["QuestionText"], lang),
                    CarerQuestionText = Text(x["CarerQuestionText"], lang),
                    Order = Int(x, "Order")
                }).ToList()
            }).ToList(),
            Answers = q["Answers"].AsArray().Select(a => new
            {
                Id = Int(a, "Id"),
                AnswerValue = Int(a, "AnswerValue"),
                DisplayText = Text(a["DisplayText"], lang)
            }).ToList()
        };

        public List<Interest> Interests(string lang) => List("interests")
            .Select(i => new Interest(Int(i, "Id"), Text(i["DisplayText"], lang), i["IconClass"]?.ToString())).ToList();

        public IEnumerable<(int Id, string DisplayText)> AppointmentChoices(string kind, string lang) =>
            (Read("appointments")?[kind]?.AsArray() ?? new JsonArray())
                .Select(x => (Int(x, "Id"), Text(x["DisplayText"], lang))).ToList();

        public Dictionary<string, bool> Features()
        {
            var features = new Dictionary<string, bool>();
            if (Read("features") is JsonObject o)
            {
                foreach (var kv in o)
                {
                    features[kv.Key] = kv.Value.GetValue<bool>();
                }
            }
            // DALLAVIK_FEATURES="IsProfileSetupHlqEnabled=false;IsSettingsInterestsEnabled=true" changes switches.
            foreach (var pair in (Environment.GetEnvironmentVariable("DALLAVIK_FEATURES") ?? "").Split(';', ',', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=');
                if (kv.Length == 2 && bool.TryParse(kv[1].Trim(), out var on))
                {
                    features[kv[0].Trim()] = on;
                }
            }
            return features;
        }
    }
}
