/*
 * Ties one read-only checkbox to one password field. The constructor sets the label, disables the
 * box and subscribes to the field's text changes. Each change then re-runs the given regex against
 * the whole current text to tick or untick the box, which stays unticked until the first change.
 * Several instances can watch the same field, one rule each.
 */
using System;
using System.Text.RegularExpressions;
using Android.Text;
using Android.Widget;

namespace DallaVik.Droid.UI.Models
{
	public class PasswordStrengthCheckbox
	{
		private readonly string _expression;        //The regex for the password strength validation
		private readonly CheckBox _checkbox;                //The checkbox which will display the state of the password strength
		private readonly TextView _password;        //The EditText to check the password strength from

		/// <summary>
		/// Constructor for the PasswordStrengthCheckbox.
		/// </summary>
		/// <param name="password">The password which you want the strength to be validated against.</param>
		/// <param name="text">The text to display in the checkbox</param>
		/// <param name="checkbox">The checkbox to use</param>
		/// <param name="regex">The regular expression to validate password strength with.</param>
		public PasswordStrengthCheckbox(TextView password, string text, CheckBox checkbox, string regex)
		{
			_checkbox = checkbox;
			_checkbox.Text = text;
			_checkbox.Enabled = false; //Make the user unable to mess with it.
			_expression = regex;
			_password = password;
			_password.TextChanged += PasswordChanged;
		}

		/// <summary>
		/// Regex.IsMatch succeeds on a match anywhere in the text unless the pattern is anchored,
		/// so "[0-9]" ticks the box for "abc1".
		/// </summary>
		public void PasswordChanged(object sender, EventArgs e)
		{
			//Update the checkbox state based on the current contents of the EditText input field.
			_checkbox.Checked = Regex.IsMatch(_password.Text, _expression);
		}
	}
}
