// Stand-in for the DallaVik API server: the content routes (dictionary, pages, articles, modules, quotes, questionnaires, choices, switches) and media.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace DallaVikApi
{
    public partial class Api
    {
        void MapContentRoutes(IEndpointRouteBuilder app)
        {
            app.MapGet("/umbraco/api/dictionaryapi/get", Handle(r =>
                Ok(Content.Dictionary(r.Lang).Select(kv => new { kv.Key, kv.Value }).ToList()), open: true));
            app.MapGet("/umbraco/api/ContentApi/GetCorePages", Handle(r => Ok(Content.CorePages(r.Lang)), open: true));
            app.MapGet("/umbraco/api/contentapi/GetGridPage/{id}", Handle(r =>
            {
                var page = Content.Page(r.RouteId) ?? Content.Article(r.RouteId);
                return page == null ? Results.NotFound() : Ok(Content.ArticleBody(page, r.Lang, r.Host));
            }, open: true));

            app.MapGet("/umbraco/api/ContentApi/GetRecommendedArticles", Handle(r =>
                Ok(RecommendedArticles(r).Take(Content.RecommendedArticleCount).ToList())));
            app.MapGet("/umbraco/api/ContentApi/GetAllRecommendedArticles", Handle(r => Ok(RecommendedArticles(r).ToList())));
            app.MapGet("/umbraco/api/ContentApi/GetArticle/{id}", Handle(r =>
            {
                var article = Content.Article(r.RouteId);
                return article == null ? Results.NotFound() : Ok(Content.ArticleBody(article, r.Lang, r.Host));
            }));

            app.MapGet("/umbraco/api/MindfulnessAPI/GetAll", Handle(r => Ok(Modules(r, recommendedOnly: false))));
            app.MapGet("/umbraco/api/MindfulnessAPI/GetRecommended", Handle(r => Ok(Modules(r, recommendedOnly: true))));
            app.MapGet("/umbraco/api/QuoteOfWeekAPI/GetQuotes", Handle(r => Ok(Content.Quotes()
                .Select(q => Content.Quote(q, r.Lang, r.Member.Favourites.TryGetValue(Content.Id(q), out var d) ? d : null)).ToList())));

            app.MapGet("/umbraco/api/qol/Get", Handle(r => Questionnaire(r, "Qol")));
            app.MapGet("/umbraco/api/qol/GetHlq", Handle(r => Questionnaire(r, "Hlq")));
            app.MapGet("/umbraco/api/Measurement/GetGroups", Handle(r => Ok(Content.MeasurementGroups(r.Lang))));
            app.MapGet("/umbraco/api/ContentApi/GetInterests", Handle(r => Ok(Content.Interests(r.Lang))));
            app.MapGet("/umbraco/api/ContentApi/GetAppointmentData", Handle(r => Ok(new
            {
                Locations = Content.AppointmentChoices("Locations", r.Lang).Select(c => new { c.Id, c.DisplayText }).ToList(),
                Types = Content.AppointmentChoices("Types", r.Lang).Select(c => new { c.Id, c.DisplayText }).ToList()
            })));
            app.MapGet("/umbraco/api/features/get", Handle(r => Ok(Content.Features())));

            app.MapGet("/media/audio/{id}.wav", Handle(r =>
            {
                var seconds = Content.AudioSeconds(r.RouteId);
                return seconds < 0 ? Results.NotFound() : Results.File(Media.SilentWav(seconds), "audio/wav");
            }, open: true));
            app.MapGet("/media/images/{name}.png", () => Results.File(Media.Png, "image/png"));
            app.MapGet("/images/appointmentguide.pdf", Handle(r => Results.File(Media.Pdf(new[]
            {
                "DallaVik: your appointment guide",
                "",
                "Before your appointment: write down your questions and bring your readings.",
                "During it: ask what each test is for and when you will hear the results.",
                "Afterwards: add the next appointment to the planner in the app."
            }), "application/pdf"), open: true));
        }

        IQueryable<object> RecommendedArticles(Req r) => Content.Articles().Where(Content.IsRecommended)
            .OrderBy(Content.SortOrder)
            .Select(a => Content.ArticlePreview(a, r.Lang, r.Host, r.Member.Favourites.ContainsKey(Content.Id(a))))
            .AsQueryable();

        object Modules(Req r, bool recommendedOnly) => Content.Modules()
            .Where(m => !recommendedOnly || Content.IsRecommended(m))
            .OrderBy(Content.SortOrder)
            .Select(m => Content.Module(m, r.Lang, r.Member.Favourites.ContainsKey(Content.Id(m)),
                r.Member.Favourites.TryGetValue(Content.Id(m), out var d) ? d : null))
            .ToList();

        IResult Questionnaire(Req r, string name)
        {
            var questionnaire = Content.Questionnaire(name);
            return questionnaire == null ? Results.NotFound() : Ok(Content.QuestionnaireResponse(questionnaire, r.Lang));
        }
    }
}
