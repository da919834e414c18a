/*
 * Groups the appointment type, location and date inputs of the appointment screen into one form,
 * each marked required by an attribute. The constructor assigns the three inputs, disables submit,
 * and then calls BindInputInteractions from BaseForm.
 */
using DallaVik.Business.Interfaces;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;

namespace DallaVik.Droid.UI.Models.Forms
{
    public class AppointmentForm : BaseForm
    {
        public AppointmentForm(IDictionaryItemService dictionary, ValueInputAndError appointmentType, ValueInputAndError appointmentLocation, ValueInputAndError appointmentDate, Button button, Action removeOtherErrorsAction) : base(dictionary, button, removeOtherErrorsAction)
        {
            AppointmentLocation = appointmentLocation;
            AppointmentType = appointmentType;
            AppointmentDate = appointmentDate;

            // Submit starts disabled. The properties are assigned before BindInputInteractions so
            // it sees them set.
            SubmitButton.Enabled = false;

            BindInputInteractions();
        }

        /// <summary>
        /// The arguments are the dictionary key for the message, an order value of 1 and a flag of
        /// true. All three inputs use the same values.
        /// </summary>
        [ValidationRequired("Required", 1, true)]
        public ValueInputAndError AppointmentLocation { get; set; }

        [ValidationRequired("Required", 1, true)]
        public ValueInputAndError AppointmentType { get; set; }

        [ValidationRequired("Required", 1, true)]
        public ValueInputAndError AppointmentDate { get; set; }
    }
}
