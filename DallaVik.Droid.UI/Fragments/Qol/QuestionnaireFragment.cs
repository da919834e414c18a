/*
 * Displays a questionnaire of sorted sections and sorted questions, either for the user to answer
 * or read-only when an existing answer set is passed in. OnCreateView sets the subtitle and
 * instruction from dictionary keys, builds one question view per question and wires the button.
 * Pressing the button disables it, then on a background thread saves the selected answer of every
 * question view, schedules the follow-up notification for the questionnaire's type and finally
 * runs the onComplete callback on the UI thread. In read-only mode the views receive the saved
 * answers and the button is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.Qol;
using DallaVik.Droid.App.Helpers;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Interfaces;
using DallaVik.Droid.UI.Notifications.Managers.Interfaces;
using Unity;

namespace DallaVik.Droid.UI.Fragments.Qol
{
    public class QuestionnaireFragment : BaseFragment, IQolQuestionListener
    {
        private readonly IQuestionnaireService _qolService;
        private readonly QolQuestionnaireModel _questionnaire;
        private readonly List<QolQuestionView> _qolQuestions = new List<QolQuestionView>();
        private readonly Action _onComplete;
        private QolAnswerSetModel _answerSetModel;
        private readonly string _buttonText;
        private readonly string _instructionDictionaryKey;
        
        private StateButton _button;
        /// <summary>
        /// Read-only exactly when an answer set was supplied to the constructor.
        /// </summary>
        private bool _isReadOnly => _answerSetModel != null;

        public QuestionnaireFragment(IQuestionnaireService qolService,
                                     QolQuestionnaireModel questionnaire,
                                     QolAnswerSetModel answerSetModel,
                                     string buttonText,
                                     string instructionDictionaryKey,
                                     Action onComplete)
        {
            _answerSetModel = answerSetModel;
            _qolService = qolService;
            _questionnaire = questionnaire;
            _onComplete = onComplete;
            _buttonText = buttonText;
            _instructionDictionaryKey = instructionDictionaryKey;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentQol, container, false);

            if (_answerSetModel == null)
            {
                // For a new questionnaire the subtitle key depends on IsHlq.
                var headingKey = _questionnaire.IsHlq ? "HlqSubTitle" : "QolSubTitle";
                view.FindViewById<TextView>(Resource.Id.SubTitle).TextFormatted = HtmlStringHelpers.FromHtml(Dictionary.Get(headingKey));
            }
            else
            {
                var subTitle = Dictionary.Get("ViewQolSubTitle");
                // The dictionary text is used as a format string, with the answer set's creation
                // date, formatted by the DayMonthYearDateFormat string resource, filled in as
                // argument 0.
                subTitle = string.Format(subTitle, _answerSetModel.DateCreated.ToString(Resources.GetString(Resource.String.DayMonthYearDateFormat)));
                view.FindViewById<TextView>(Resource.Id.SubTitle).TextFormatted = HtmlStringHelpers.FromHtml(subTitle);
            }

            view.FindViewById<TextView>(Resource.Id.InstructionText).Text = Dictionary.Get(_instructionDictionaryKey);

            _button = view.FindViewById<StateButton>(Resource.Id.Button);
            _button.Button.Text = _buttonText;

            AddQuestionViews(view);

            // Disabling the button first stops a second tap from starting the save again while the
            // background work runs.
            _button.Button.Click += (sender, e) =>
            {
                _button.Button.Enabled = false;

                Task.Run(() =>
                {
                    // Saving, notification scheduling and the callback run in this order on one
                    // background task; only the callback is sent back to the UI thread.
                    SaveAnswersAsync();
                    SetNotifications();

                    Activity.RunOnUiThread(() => _onComplete?.Invoke());
                });
            };

            if (_isReadOnly)
            {
                _button.Visibility = ViewStates.Gone;
            }

            return view;
        }

        private void AddQuestionViews(View parentView)
        {
            var questionSectionContainer = parentView.FindViewById<LinearLayout>(Resource.Id.QuestionSectionContainer);

            // Numbering runs across sections rather than restarting per section: sections of 3 and
            // 2 questions are numbered 1 to 3 and 4 to 5.
            var questionNumber = 1;
            var totalQuestions = _questionnaire.QuestionSections.Count();
            
            foreach (var section in _questionnaire.QuestionSections.OrderBy(a => a.Sort))
            {
                var sectionView = LayoutInflater.Inflate(Resource.Layout.PartialQolQuestionSection, null);
                var questionsContainer = sectionView.FindViewById<LinearLayout>(Resource.Id.QuestionsContainer);

                foreach (var question in section.Questions.OrderBy(a => a.Sort))
                {
                    int? savedAnswer = null;

                    if (_isReadOnly)
                    {
                        // Takes the first saved answer for this question; if none matches, the
                        // view is given null.
                        var answers = _answerSetModel.Answers.FirstOrDefault(a => a.QuestionId == question.Id);

                        if (answers != null)
                        {
                            savedAnswer = answers.Answer;
                        }
                    }

                    // Each view gets the questionnaire's full list of answer options, its question
                    // text, id and display number, any saved answer, and this fragment as
                    // listener.
                    var vm = new QolQuestionView(Activity, _questionnaire.Answers.ToList(), question.Question, question.Id, questionNumber, savedAnswer, this);

                    questionsContainer.AddView(vm);
                    // Kept in display order so SaveAnswersAsync can read every question's
                    // selection.
                    _qolQuestions.Add(vm);

                    questionNumber++;
                }

                questionSectionContainer.AddView(sectionView);
            }
        }

        public void AnswerChanged()
        {
        }

        /// <summary>
        /// Builds one answer per question view from its current selection and saves them together
        /// under the questionnaire id; the method is void, so its caller continues only after these
        /// calls return.
        /// </summary>
        public void SaveAnswersAsync()
        {
            var answers = new List<QolAnswerModel>();

            foreach (var question in _qolQuestions)
            {
                var answer = new QolAnswerModel
                {
                    QuestionId = question.QuestionId,
                    Answer = question.GetSelectedAnswer()
                };
                
                answers.Add(answer);
            }

            _qolService.SaveAnswers(_questionnaire.Id, answers);
        }

        public void ClearFields()
        {
            foreach (var question in _qolQuestions)
            {
                question.ClearSelectedAnswer();
            }

            _button.Button.Enabled = false;
        }

        /// <summary>
        /// Resolves the notification manager matching the questionnaire type from the container and
        /// schedules it against the host activity.
        /// </summary>
        public void SetNotifications()
        {
            if (_questionnaire.IsHlq)
            {
                var hlqNotification = IoC.Container.Resolve<IHlqNotificationManager>();
                hlqNotification.ScheduleNotification(Activity);
            }
            else
            {
                var qolNotification = IoC.Container.Resolve<IQolNotificationManager>();
                qolNotification.ScheduleNotification(Activity);
            }
        }
    }
}
