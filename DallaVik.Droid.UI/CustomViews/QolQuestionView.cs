/*
 * Shows one questionnaire question with a seek bar whose positions index the list of possible
 * answers, a row of answer value labels, and the chosen answer's display text. It starts at the
 * middle answer, reports every move to the question listener, and locks the bar when an earlier
 * answer is given. The owner reads the choice through GetSelectedAnswer.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Models.Qol;
using Com.Google.Android.Flexbox;
using FlexboxLayout = Com.Google.Android.Flexbox.FlexboxLayout;
using Fragment = Android.Support.V4.App.Fragment;

namespace DallaVik.Droid.UI.CustomViews
{
    public class QolQuestionView : LinearLayout
    {
        private readonly Context _context;
        private readonly string _question;
        private readonly int _questionNumber;
        private readonly int? _currentAnswer;
        private readonly List<QuestionnaireAnswerModel> _possibleAnswers;
        private TextView _selectedAnswerText;
        private int? _selectedValue;
        private Interfaces.IQolQuestionListener _checkListener;
        private int _startSelectedValue;

        public int QuestionId { get; set; }
        public Android.Support.V7.Widget.AppCompatSeekBar AnswerSeekbar { get; set; }

        public QolQuestionView(Context context, List<QuestionnaireAnswerModel> possibleAnswers,
            string question, int questionId, int questionNumber, int? currentAnswer, Interfaces.IQolQuestionListener checkListener) : base(context)
        {
            _question = question;
            _possibleAnswers = possibleAnswers;
            _context = context;
            QuestionId = questionId;
            _questionNumber = questionNumber;
            _currentAnswer = currentAnswer;
            _checkListener = checkListener;
            Initialize();
        }

        private void Initialize()
        {
            // Middle index by integer division: 5 answers give 2 and 4 answers give 2; an empty
            // list makes the text lookup below throw.
            _startSelectedValue = _possibleAnswers.Count / 2;
            _selectedValue = _startSelectedValue;

            var view = LayoutInflater.From(_context).Inflate(Resource.Layout.view_questionnaire_answer, this);
            // D2 pads the number to two digits, so question 3 shows as 03.
            view.FindViewById<TextView>(Resource.Id.questionNumber).Text = _questionNumber.ToString("D2") + ". ";
            view.FindViewById<TextView>(Resource.Id.questionQuestion).Text = _question;

            AnswerSeekbar = view.FindViewById<Android.Support.V7.Widget.AppCompatSeekBar>(Resource.Id.answerSeekbar);
            // Max is the count minus one so that progress always indexes _possibleAnswers; 5
            // answers give positions 0 to 4.
            AnswerSeekbar.Max = _possibleAnswers.Count - 1;
            AnswerSeekbar.IncrementProgressBy(1);
            AnswerSeekbar.Progress = _startSelectedValue;

            //ADD Answer Text
            var fontColor = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.text_black));
            var answerContainer = view.FindViewById<Com.Google.Android.Flexbox.FlexboxLayout>(Resource.Id.answerContainer);
            // Adds one label per answer in list order, laid out by the flexbox container.
            foreach (var possibleAnswer in _possibleAnswers)
            {
                var textView = new TextView(_context)
                {
                    Text = possibleAnswer.AnswerValue.ToString(),
                    TextSize = 11
                };

                textView.SetTextColor(fontColor);
                answerContainer.AddView(textView);
            }

            _selectedAnswerText = view.FindViewById<TextView>(Resource.Id.answerSelectedText);
            _selectedAnswerText.Text = _possibleAnswers[_startSelectedValue].DisplayText;

            AnswerSeekbar.ProgressChanged += (sender, e) =>
            {
                _selectedValue = e.Progress;
                _selectedAnswerText.Text = _possibleAnswers[_selectedValue.Value].DisplayText;
            
                _checkListener.AnswerChanged();
            };

            // Handled stays false so the seek bar still processes the touch; the value read here
            // is the progress before this touch moves it.
            AnswerSeekbar.Touch += (sender, e) =>
            {
                _checkListener.AnswerChanged();
                _selectedValue = AnswerSeekbar.Progress;
                e.Handled = false;
            };

            if (_currentAnswer != null)
            {
                // Set after the handlers are attached, so a changed value fires ProgressChanged,
                // which updates the text and calls the listener. The value is used as an index and
                // must be within the answer range.
                AnswerSeekbar.Progress = (_currentAnswer ?? _startSelectedValue);
                AnswerSeekbar.Enabled = false;
            }
        }

        public int GetSelectedAnswer()
        {
            // Returns -1 after ClearSelectedAnswer until the bar is moved or touched again.
            return _selectedValue ?? -1;
        }

        public void ClearSelectedAnswer()
        {
            _selectedValue = null;
            // Only the text returns to the middle answer; the seek bar keeps its position.
            _selectedAnswerText.Text = _possibleAnswers[_startSelectedValue].DisplayText;
        }
    }
}
