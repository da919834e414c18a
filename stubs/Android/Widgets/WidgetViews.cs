// Android device stand-in: Android.Widget views (text, buttons, check boxes and radio groups, images, layouts, progress and seek bars, pickers, toasts) with their events and screen-dump reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;
        Toast(string text) { _text = text; }
        /// <summary>
        /// This stub ignores context and duration. On Android, the duration decides how long the
        /// toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public virtual void Show() => Device.Toast(_text);
    }

    public class TextView : View
    {
        string _text = "";
        ICharSequence _formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { ReadAttributes(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { ReadAttributes(attrs); }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        void ReadAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var res = Resources;
            var text = attrs.GetAttributeValue(null, "text");
            if (text != null) _text = res.ResolveText(text) ?? "";
            var hint = attrs.GetAttributeValue(null, "hint");
            if (hint != null) Hint = res.ResolveText(hint);
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Text
        {
            get => _text;
            set => SetTextCore(value ?? "", null);
        }

        public ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            // Here only a SpannedString keeps its formatting, and any other char sequence becomes
            // plain text. Android keeps the spans of any spanned text.
            set => SetTextCore(value?.ToString() ?? "", value as SpannedString);
        }

        void SetTextCore(string text, ICharSequence formatted)
        {
            var before = _text.Length;
            _text = text;
            _formatted = formatted;
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
        }

        public void Append(string text) => Text = _text + text;

        public string Hint { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        /// <summary>
        /// This stub keeps the size in sp for both get and set. On Android, setting TextSize takes
        /// sp but reading it gives pixels, so the two agree only at a scaled density of 1.
        /// </summary>
        public float TextSize { get; set; } = 14f;
        public Typeface Typeface { get; private set; }
        public virtual ImeAction ImeOptions { get; set; }
        public IInputFilter[] Filters { get; private set; } = new IInputFilter[0];

        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = unit == ComplexUnitType.Sp ? size : TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics) / Resources.DisplayMetrics.ScaledDensity;
        /// <summary>
        /// This stub discards the color. On Android, SetTextColor changes the color the text is
        /// drawn in.
        /// </summary>
        public void SetTextColor(Color color) { }
        /// <summary>
        /// This stub ignores style. On Android it selects the bold or italic face, and fakes it
        /// when the typeface lacks one.
        /// </summary>
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        /// <summary>
        /// Here a null array becomes an empty one, whereas Android's setFilters throws
        /// IllegalArgumentException on null.
        /// </summary>
        public virtual void SetFilters(IInputFilter[] filters) => Filters = filters ?? new IInputFilter[0];

        /// <summary>The keyboard's action key (Done, Next...) on this field: raises EditorAction.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode));
        }

        public override string DeviceText => _formatted is SpannedString s ? s.WithLinks() : _text;

        /// <summary>`link URL` on a link of this text (clickable through LinkMovementMethod): the touch goes to the
        /// Touch handlers first, which may swallow it; else the link opens with ACTION_VIEW, as a URLSpan does.</summary>
        public override bool DeviceFollowLink(string url)
        {
            if (MovementMethod == null || !(_formatted is SpannedString s) || !s.Links.Any(l => l.url == url)) return false;
            if (DispatchTouch(MotionEventActions.Down) | DispatchTouch(MotionEventActions.Up))
            {
                Device.Log("note: the link was not followed (the touch was handled)");
                return true;
            }
            Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            return true;
        }
        public override string DeviceHint => Hint;

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId) { Handled = handled; ActionId = actionId; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; _inputType = attrs?.GetAttributeValue(null, "inputType") ?? ""; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>`type ID TEXT`: the field is cleared and the text entered key by key through the input filters,
        /// then set at once (one TextChanged). A line ending in "\n" also presses the action key.</summary>
        public override void DeviceType(string text)
        {
            if (!Enabled) throw new InvalidOperationException("the field is disabled");
            bool action = text.EndsWith("\\n") || text.EndsWith("\n");
            if (action) text = text.EndsWith("\\n") ? text.Substring(0, text.Length - 2) : text.Substring(0, text.Length - 1);
            var current = "";
            if (Filters.Length == 0 && !_inputType.StartsWith("number")) current = text;
            else
                foreach (var ch in text)
                {
                    if (!KeyAccepted(ch, current)) continue;
                    ICharSequence piece = new Java.Lang.String(ch.ToString());
                    foreach (var f in Filters)
                    {
                        var r = f.FilterFormatted(piece, 0, piece.Length(), new SpannedString(current), current.Length, current.Length);
                        if (r != null) piece = r;
                    }
                    current += piece.ToString();
                }
            Text = current;
            if (action) OnEditorAction(ImeOptions == ImeAction.Unspecified ? ImeAction.Done : ImeOptions);
        }

        readonly string _inputType = "";

        /// <summary>The number keyboards (android:inputType number, numberDecimal, numberSigned) take digits, one
        /// decimal point and a leading minus only, as their DigitsKeyListener does.</summary>
        bool KeyAccepted(char ch, string current)
        {
            if (!_inputType.StartsWith("number") || char.IsDigit(ch)) return true;
            if (ch == '.') return _inputType.Contains("Decimal") && !current.Contains('.');
            return ch == '-' && _inputType.Contains("Signed") && current.Length == 0;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button
    {
        bool _checked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _checked = Resources.ResolveBool(attrs?.GetAttributeValue(null, "checked"), false);
        }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                OnCheckedChanged(value);
            }
        }

        internal virtual void OnCheckedChanged(bool isChecked) { }

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles the button, then runs the Click handlers (as Android's performClick does).</summary>
        public override bool PerformClick()
        {
            // Here a disabled button returns false and stays unchanged. Android's
            // CompoundButton.performClick has no enabled check and toggles anyway, because touch
            // handling is what keeps taps off disabled views.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }

        public override bool? DeviceChecked => _checked;
        public override void DeviceCheck()
        {
            if (!Enabled) throw new InvalidOperationException("the button is disabled");
            PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A checked radio button stays checked when tapped again.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }

        internal override void OnCheckedChanged(bool isChecked) => (Parent as RadioGroup)?.ChildChecked(this, isChecked);
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RadioGroup : LinearLayout
    {
        int _checkedId = -1;
        bool _updating;

        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId => _checkedId;

        /// <summary>A button that is checked when it is added becomes the group's choice (as android:checked does).</summary>
        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton r && r.Checked)
            {
                if (_checkedId != -1 && _checkedId != r.Id) Uncheck(_checkedId);
                _checkedId = r.Id;
            }
        }

        public void Check(int id)
        {
            if (id != -1 && id == _checkedId) return;
            if (id == -1) { ClearCheck(); return; }
            // Here an id with no RadioButton child leaves the group unchanged. Android's
            // RadioGroup.check still unchecks the current button and records the new id.
            if (FindViewById(id) is RadioButton r) r.Checked = true;
        }

        public void ClearCheck()
        {
            if (_checkedId == -1) return;
            Uncheck(_checkedId);
            SetChecked(-1);
        }

        internal void ChildChecked(RadioButton button, bool isChecked)
        {
            if (_updating || !isChecked) return;
            if (_checkedId != -1 && _checkedId != button.Id) Uncheck(_checkedId);
            SetChecked(button.Id);
        }

        void Uncheck(int id)
        {
            _updating = true;
            try { for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton r && r.Id == id) r.Checked = false; }
            finally { _updating = false; }
        }

        void SetChecked(int id)
        {
            _checkedId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        Drawable _drawable;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = attrs?.GetAttributeValue(null, "src") ?? attrs?.GetAttributeValue(null, "srcCompat");
            if (src != null) _drawable = Drawable.CreateFromRaw(Resources, src);
        }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable => _drawable;
        public ColorFilter ColorFilter { get; private set; }

        public virtual void SetImageDrawable(Drawable drawable) => _drawable = drawable;
        public virtual void SetImageResource(int resId) => _drawable = resId == 0 ? null : Resources.GetDrawable(resId);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        /// <summary>An image with an id shows what it displays (a drawable name or a loaded URL).</summary>
        public override string DeviceText => Id > 0 ? _drawable?.DeviceSource : null;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        int _max = 100, _progress;

        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var max = attrs?.GetAttributeValue(null, "max");
            if (max != null && int.TryParse(Resources.ResolveText(max), out var m)) _max = m;
            var p = attrs?.GetAttributeValue(null, "progress");
            if (p != null && int.TryParse(Resources.ResolveText(p), out var v)) _progress = System.Math.Clamp(v, 0, _max);
            // A plain ProgressBar spins (indeterminate); the horizontal style shows progress.
            var style = attrs?.GetAttributeValue(null, "style") ?? "";
            Indeterminate = Resources.ResolveBool(attrs?.GetAttributeValue(null, "indeterminate"), !style.Contains("Horizontal", StringComparison.OrdinalIgnoreCase));
            IndeterminateDrawable = Drawable.CreateFromRaw(Resources, attrs?.GetAttributeValue(null, "indeterminateDrawable")) ?? IndeterminateDrawable;
            ProgressDrawable = Drawable.CreateFromRaw(Resources, attrs?.GetAttributeValue(null, "progressDrawable")) ?? ProgressDrawable;
        }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Indeterminate { get; set; } = true;
        // The theme's drawables, as every ProgressBar has them.
        public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable { DeviceSource = "@android:drawable/progress_indeterminate" };
        public Drawable ProgressDrawable { get; set; } = new ColorDrawable { DeviceSource = "@android:drawable/progress_horizontal" };

        public virtual int Max
        {
            get => _max;
            set { _max = System.Math.Max(0, value); if (_progress > _max) SetProgressCore(_max, false); }
        }

        public virtual int Progress
        {
            get => _progress;
            set => SetProgressCore(value, false);
        }

        public void IncrementProgressBy(int diff) => Progress = _progress + diff;

        internal void SetProgressCore(int value, bool fromUser)
        {
            // In this stub, progress changes even while Indeterminate is true. Android ignores
            // progress set on an indeterminate bar.
            value = System.Math.Clamp(value, 0, _max);
            if (value == _progress) return;
            _progress = value;
            OnProgressRefresh(value, fromUser);
        }

        internal virtual void OnProgressRefresh(int progress, bool fromUser) { }

        public override string DeviceText => Indeterminate ? null : _progress + "/" + _max;
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { Indeterminate = false; }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { Indeterminate = false; }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressRefresh(int progress, bool fromUser) =>
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, fromUser));

        /// <summary>`type ID N`: the user touches the bar and drags it to N.</summary>
        public override void DeviceType(string text)
        {
            if (!Enabled) throw new InvalidOperationException("the seek bar is disabled");
            var value = int.Parse(text.Trim(), CultureInfo.InvariantCulture);
            if (DispatchTouch(MotionEventActions.Down)) return;
            SetProgressCore(value, true);
            DispatchTouch(MotionEventActions.Up);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class DatePicker : FrameLayout
    {
        // Android's defaults: 1900-01-01 to 2100-12-31.
        long _min = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        long _max = new DateTimeOffset(2100, 12, 31, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        DateTime _date = DateTime.Today;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Year => _date.Year;
        /// <summary>0-based, as in Java.</summary>
        public int Month => _date.Month - 1;
        public int DayOfMonth => _date.Day;

        public long MinDate { get => _min; set { _min = value; UpdateDate(Year, Month, DayOfMonth); } }
        public long MaxDate { get => _max; set { _max = value; UpdateDate(Year, Month, DayOfMonth); } }

        /// <summary>Sets the date; one outside MinDate..MaxDate is moved to the nearer end, as the picker does.</summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var d = new DateTime(year, 1, 1).AddMonths(month).AddDays(dayOfMonth - 1);
            var min = DateTimeOffset.FromUnixTimeMilliseconds(_min).LocalDateTime.Date;
            var max = DateTimeOffset.FromUnixTimeMilliseconds(_max).LocalDateTime.Date;
            _date = d < min ? min : d > max ? max : d;
        }

        public override string DeviceText => _date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public class TimePicker : FrameLayout
    {
        int _hour = DateTime.Now.Hour, _minute = DateTime.Now.Minute;

        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Hour { get => _hour; set => _hour = System.Math.Clamp(value, 0, 23); }
        public int Minute { get => _minute; set => _minute = System.Math.Clamp(value, 0, 59); }

        public override string DeviceText => _hour.ToString("00") + ":" + _minute.ToString("00");
    }
}
