/*
 * Base for activities that hold one fragment under an optional title. SetupUI sets the layout
 * chosen by LayoutResId, which subclasses override, and hides the title. After the base OnCreate,
 * the fragment from CreateFragment goes into the container. SetUpTitle and the padding methods do
 * nothing when the layout has no title view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseTitleFragmentActivity : BaseAuthenticatedActivity
    {
        /// <summary>
        /// Protected and non-readonly, so a subclass can point the fragment at another container
        /// before OnCreate runs.
        /// </summary>
        protected int _fragmentContainerResId = Resource.Id.fragment_container;
        private TextView _title;

        protected virtual int LayoutResId => Resource.Layout.activity_fragment_with_title;

        protected abstract Android.Support.V4.App.Fragment CreateFragment();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Created after the base OnCreate so the fragment can use SharedPreferencesHelper
            var fragment = CreateFragment();
            // When CreateFragment returns null, no fragment is added.
            if (fragment != null)
            {
                // Replace swaps out any fragment already in the container instead of stacking a
                // second one.
                SupportFragmentManager.BeginTransaction()
                    .Replace(_fragmentContainerResId, fragment)
                    .Commit();
            }
        }

        protected override void SetupUI()
        {
            SetContentView(LayoutResId);

            _title = FindViewById<TextView>(Resource.Id.tv_title);
            if (_title != null)
            {
                // The title stays hidden until SetUpTitle gives it text.
                _title.Visibility = ViewStates.Gone;
            }
        }

        protected void SetUpTitle(string title)
        {
            if (_title != null)
            {
                _title.Text = title;
                _title.Visibility = ViewStates.Visible;
            }
        }

        // Padded while no nav icon is shown beside the title
        protected void PadTitle()
        {
            var padding = Resources.GetDimensionPixelSize(Resource.Dimension.side_screen_padding);
            // Only the left and right padding change; the top and bottom keep their current
            // values.
            _title?.SetPadding(padding, _title.PaddingTop, padding, _title.PaddingBottom);
        }

        protected void UnpadTitle()
        {
            _title?.SetPadding(0, _title.PaddingTop, 0, _title.PaddingBottom);
        }
    }
}
