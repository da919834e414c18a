/*
 * Builds a toggleable list of interests for the user to pick from and saves the picks.
 * OnCreateView inflates one row per possible interest from the service and stores the interest id
 * as text in each row's Tag. Each row keeps its own on/off state in the view's Selected flag. The
 * submit button reads the ids back from the selected rows, saves them and runs the action passed
 * to the constructor. Refresh sets each row's Selected flag from the interests the service has
 * saved, so it must run after the rows exist.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models;
using DallaVik.Droid.UI.CustomViews;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Helpers;
using View = Android.Views.View;

namespace DallaVik.Droid.UI.Fragments.Settings
{
    public class InterestsFragment : BaseFragment
    {
        private readonly IInterestsService _interestsService;
        private List<int> _currentInterestIds;
        private readonly Action _completeAction;
        private readonly string _buttonText;
        /// <summary>
        /// Rows built by the last OnCreateView, which Refresh walks to restore saved selections.
        /// </summary>
        public List<View> _childViews = new List<View>();

        public InterestsFragment(IInterestsService interestsService, Action completeAction, string buttonText)
        {
            _interestsService = interestsService;
            _completeAction = completeAction;
            _buttonText = buttonText;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.main_settings_interests_tab_layout, container, false);

            view.FindViewById<TextView>(Resource.Id.interests_instruction).Text =
                Dictionary.Get("MyDetailsInterestsInstruction");

            var interests = _interestsService.GetPossibleInterests();

            var interestsLayout = view.FindViewById<LinearLayout>(Resource.Id.interests_layout);
            var icomoonTypeface = FontHelper.GetTypeface(Activity, "simple-line-icons.ttf");
            // OnCreateView can run again when the view is recreated; clearing stops Refresh from
            // touching rows of a discarded layout.
            _childViews.Clear();
            foreach (var interest in interests)
            {
                var childView = LayoutInflater.Inflate(Resource.Layout.interests_list_item, null);
                // The id is stored as a string, and both GetSelectedIds and Refresh parse it back
                // with Convert.ToInt32.
                childView.Tag = interest.Id.ToString();

                int verticalMarginSize = Resources.GetDimensionPixelSize(Resource.Dimension.vertical_margin_size);
                var layoutParams =
                    new LinearLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent, 
                        ViewGroup.LayoutParams.WrapContent)
                    {
                        TopMargin = verticalMarginSize,
                        BottomMargin = verticalMarginSize
                    };
                childView.LayoutParameters = layoutParams;

                childView.FindViewById<TextView>(Resource.Id.interest_list_item_text).Text = interest.DisplayText;
                var iconView = childView.FindViewById<TextView>(Resource.Id.interest_list_item_icon);
                iconView.SetTypeface(icomoonTypeface, TypefaceStyle.Normal);
                // The icon class becomes a string resource name with hyphens swapped for
                // underscores, for example "icon-star" becomes "icon_star". GetIdentifier returns
                // 0 when no such resource exists, and the icon text is then left unchanged.
                var resId = Resources.GetIdentifier(interest.IconClass.Replace("-", "_"), "string", Activity.PackageName);
                if (resId != 0)
                {
                    iconView.Text = GetString(resId);
                }

                interestsLayout.AddView(childView);

                // Tapping only flips the row's Selected state; nothing is saved until submit.
                childView.Click += (sender, e) => { childView.Selected = !childView.Selected; };
                _childViews.Add(childView);
            }

            var submitButton = view.FindViewById<StateButton>(Resource.Id.interests_submit);
            submitButton.SetText(_buttonText);

            //Save any new selections, and run the complete action on the UI thread.
            submitButton.Button.Click += (sender, e) =>
            {
                var selectedIds = GetSelectedIds(interestsLayout);
                _interestsService.SaveInterests(selectedIds);
                // Runs the completion action only after SaveInterests returns, and skips it when
                // the action passed to the constructor is null.
                Activity.RunOnUiThread(() => { _completeAction?.Invoke(); });
            };

            Refresh();
            return view;
        }

        /// <summary>
        /// Walks every child of the layout and collects the ids of the selected ones, in layout
        /// order. It expects each child to carry a Tag that parses as an int, as the rows built in
        /// OnCreateView do.
        /// </summary>
        private List<int> GetSelectedIds(ViewGroup interestsLayout)
        {
            var result = new List<int>();

            for (int i = 0; i < interestsLayout.ChildCount; i++)
            {
                var child = interestsLayout.GetChildAt(i);
                if (child.Selected)
                {
                    var id = Convert.ToInt32(child.Tag.ToString());
                    result.Add(id);
                }
            }

            return result;
        }

        /// <summary>
        /// Reloads the saved ids from the service and marks a row selected exactly when its id is
        /// among them. Any unsaved toggles are overwritten.
        /// </summary>
        public void Refresh()
        {
            _currentInterestIds = _interestsService.GetInterests();

            foreach (var childView in _childViews)
            {
                childView.Selected = _currentInterestIds.Contains(Convert.ToInt32(childView.Tag.ToString()));
            }
        }
    }
}
