/*
 * One completed questionnaire: its id, the questionnaire it answers, a mutable answer list and its
 * creation time.
 */
using System;
using System.Collections.Generic;
using DallaVik.Data.Interfaces;

namespace DallaVik.Business.Models.Qol
{
    public class QolAnswerSetModel
    {
        public int Id { get; set; }
        public int QuestionnaireId { get; set; }
        public List<QolAnswerModel> Answers { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
