// Stand-in for the DallaVik API server: what a member records (measurements, questionnaire answers, appointments, favourites).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace DallaVikApi
{
    public partial class Api
    {
        void MapMemberDataRoutes(IEndpointRouteBuilder app)
        {
            app.MapGet("/umbraco/api/Measurement/GetAllMemberMeasurements", Handle(r => Ok(r.Member.Measurements.Select(e => new
            {
                MemberId = r.Member.Id,
                e.MeasurementNodeId,
                e.MeasurementValueInputted,
                e.MeasurementDate,
                e.DateUpdated,
                e.Id
            }).ToList())));
            app.MapPost("/umbraco/api/Measurement/InsertMeasurements", Handle(InsertMeasurements));
            app.MapDelete("/umbraco/api/Measurement/DeleteMemberMeasurement/{id}", Handle(r =>
                r.Member.Measurements.RemoveAll(e => e.Id == r.RouteId) > 0 ? Ok(true) : Results.NotFound()));

            app.MapPost("/umbraco/api/qol/Post", Handle(PostAnswerSet));
            app.MapGet("/umbraco/api/qol/GetSubmittedQoLs", Handle(r => Ok(r.Member.AnswerSets.Select(s => new
            {
                s.Id,
                s.UmbracoQuestionnaireNodeId,
                s.DateSubmitted,
                MemberId = r.Member.Id,
                s.QuestionAnswers
            }).ToList())));

            app.MapPost("/umbraco/api/Appointment/CreateAppointment", Handle(r => SaveAppointment(r, null)));
            app.MapPost("/umbraco/api/Appointment/UpdateAppointment", Handle(r =>
            {
                var existing = r.Member.Appointments.FirstOrDefault(a => a.Id == Number(r.Body, "Id"));
                return existing == null ? Results.NotFound() : SaveAppointment(r, existing);
            }));
            app.MapDelete("/umbraco/api/Appointment/DeleteAppointment/{id}", Handle(r =>
                r.Member.Appointments.RemoveAll(a => a.Id == r.RouteId) > 0 ? Ok(true) : Results.NotFound()));
            app.MapGet("/umbraco/api/Appointment/GetMemberAppointments", Handle(r =>
            {
                var types = Content.AppointmentChoices("Types", r.Lang);
                var locations = Content.AppointmentChoices("Locations", r.Lang);
                return Ok(r.Member.Appointments.OrderBy(a => a.AppointmentDate).Select(a => new
                {
                    a.Id,
                    a.AppointmentDate,
                    AppointmentLocation = new { Id = a.LocationId, locations.FirstOrDefault(l => l.Id == a.LocationId).DisplayText },
                    AppointmentType = new { Id = a.TypeId, types.FirstOrDefault(t => t.Id == a.TypeId).DisplayText }
                }).ToList());
            }));

            app.MapPost("/umbraco/api/favourites/FavouriteItem", Handle(r =>
            {
                var id = Number(r.Body, "UmbracoNodeId") ?? -1;
                if (!Content.IsContentNode(id))
                {
                    return Results.NotFound();
                }
                if (!Flag(r.Body, "IsFavourite"))
                {
                    r.Member.Favourites.Remove(id);
                }
                else if (!r.Member.Favourites.ContainsKey(id))
                {
                    r.Member.Favourites[id] = DateTime.UtcNow;
                }
                return Ok(true);
            }));
            app.MapGet("/umbraco/api/favourites/GetFavourites", Handle(r =>
            {
                var favourites = r.Member.Favourites;
                var byDate = favourites.OrderBy(f => f.Value).Select(f => f.Key).ToList();
                return Ok(new
                {
                    MindfulnessModules = Content.Modules().Where(m => favourites.ContainsKey(Content.Id(m)))
                        .OrderBy(m => byDate.IndexOf(Content.Id(m)))
                        .Select(m => new { DateFavourited = favourites[Content.Id(m)], Module = Content.Module(m, r.Lang, true, favourites[Content.Id(m)]) }).ToList(),
                    Articles = Content.Articles().Where(a => favourites.ContainsKey(Content.Id(a)))
                        .OrderBy(a => byDate.IndexOf(Content.Id(a)))
                        .Select(a => Content.ArticlePreview(a, r.Lang, r.Host, true)).ToList(),
                    Quotes = Content.Quotes().Where(q => favourites.ContainsKey(Content.Id(q)))
                        .OrderBy(q => byDate.IndexOf(Content.Id(q)))
                        .Select(q => Content.Quote(q, r.Lang, favourites[Content.Id(q)])).ToList()
                });
            }));
        }

        // One reading per measurement and day: a reading with a known id, or on a day that has one, replaces it.
        IResult InsertMeasurements(Req r)
        {
            var items = r.Body?["Measurements"]?.AsArray();
            if (items == null)
            {
                return Bad("Measurements is required");
            }
            var parsed = new List<MeasurementEntry>();
            foreach (var item in items)
            {
                var measurement = Content.Measurement(Number(item, "MeasurementNodeId") ?? -1);
                var date = Date(item, "MeasurementDate");
                if (measurement == null || date == null || !double.TryParse(Str(item, "MeasurementValueInputted"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value))
                {
                    return Bad("a reading needs a known measurement, a date and a value");
                }
                if (value < measurement["MinimumValue"].GetValue<double>() || value > measurement["MaximumValue"].GetValue<double>())
                {
                    return Bad($"{value} is outside the measurement's range");
                }
                parsed.Add(new MeasurementEntry { Id = Number(item, "Id") ?? 0, MeasurementNodeId = Number(item, "MeasurementNodeId").Value, MeasurementDate = date.Value, MeasurementValueInputted = value });
            }

            var saved = new List<object>();
            foreach (var p in parsed)
            {
                var entry = r.Member.Measurements.FirstOrDefault(e => e.Id == p.Id && e.MeasurementNodeId == p.MeasurementNodeId)
                    ?? r.Member.Measurements.FirstOrDefault(e => e.MeasurementNodeId == p.MeasurementNodeId && e.MeasurementDate.Date == p.MeasurementDate.Date);
                if (entry == null)
                {
                    entry = new MeasurementEntry { Id = Store.NewId(), MeasurementNodeId = p.MeasurementNodeId };
                    r.Member.Measurements.Add(entry);
                }
                entry.MeasurementDate = p.MeasurementDate;
                entry.MeasurementValueInputted = p.MeasurementValueInputted;
                entry.DateUpdated = DateTime.UtcNow;
                saved.Add(new { entry.MeasurementNodeId, GeneratedMeasurementEntryId = entry.Id, entry.MeasurementDate });
            }
            return Ok(saved);
        }

        // Answers name their questions "question-{id}"; every question of the questionnaire is answered with the position of one of its answers.
        IResult PostAnswerSet(Req r)
        {
            var questionnaire = Content.QuestionnaireById(Number(r.Body, "QoLQuestionnaireId") ?? -1);
            if (questionnaire == null)
            {
                return Bad("unknown questionnaire");
            }
            var questionIds = questionnaire["Sections"].AsArray().SelectMany(s => s["Questions"].AsArray()).Select(Content.Id).ToList();
            var answerCount = questionnaire["Answers"].AsArray().Count;
            var answers = new List<QuestionAnswer>();
            foreach (var a in r.Body["Questions"]?.AsArray() ?? new System.Text.Json.Nodes.JsonArray())
            {
                var name = Str(a, "QoLQuestionId") ?? "";
                var answer = Number(a, "Answer");
                if (!int.TryParse(name.Replace("question-", ""), out var questionId) || !questionIds.Contains(questionId) || answer == null || answer < 0 || answer >= answerCount)
                {
                    return Bad($"bad answer {name}");
                }
                answers.Add(new QuestionAnswer { UmbracoQuestionNodeId = questionId, Answer = answer.Value });
            }
            if (answers.Select(a => a.UmbracoQuestionNodeId).Distinct().Count() != questionIds.Count || answers.Count != questionIds.Count)
            {
                return Bad("every question needs one answer");
            }
            r.Member.AnswerSets.Add(new AnswerSet
            {
                Id = Store.NewId(),
                UmbracoQuestionnaireNodeId = Content.Id(questionnaire),
                DateSubmitted = DateTime.UtcNow,
                QuestionAnswers = answers
            });
            return Ok(true);
        }

        IResult SaveAppointment(Req r, AppointmentEntry existing)
        {
            var date = Date(r.Body, "AppointmentDate");
            var locationId = Number(r.Body, "LocationId") ?? -1;
            var typeId = Number(r.Body, "TypeId") ?? -1;
            if (date == null || !Content.AppointmentChoices("Locations", r.Lang).Any(l => l.Id == locationId)
                || !Content.AppointmentChoices("Types", r.Lang).Any(t => t.Id == typeId))
            {
                return Bad("an appointment needs a date, a known location and a known type");
            }
            var appointment = existing ?? new AppointmentEntry { Id = Store.NewId() };
            appointment.AppointmentDate = date.Value;
            appointment.LocationId = locationId;
            appointment.TypeId = typeId;
            if (existing == null)
            {
                r.Member.Appointments.Add(appointment);
            }
            return Ok(new
            {
                appointment.AppointmentDate,
                AppointmentLocationNodeId = appointment.LocationId,
                AppointmentTypeNodeId = appointment.TypeId,
                appointment.Id
            });
        }
    }
}
