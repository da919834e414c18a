/*
 * Holds the consent screen's mandatory and optional checkboxes and its marketing radio group. The
 * constructor assigns them before BindInputInteractions and starts with submit disabled. None of
 * these properties carries a validation attribute.
 */
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Attributes.InputValidation;
using DallaVik.Droid.UI.Models.InputModels;
using Android.Widget;
using System;

namespace DallaVik.Droid.UI.Models.Forms
{
    public class ConsentForm : BaseForm
    {
        public ConsentForm(IDictionaryItemService dictionary, CheckBoxAndError mandatoryCheckbox, CheckBoxAndError optionalCheckbox, RadioGroupInputAndError marketingRadio, Button button, Action removeOtherErrorsAction) : base(dictionary, button, removeOtherErrorsAction)
        {
            MandatoryCheckbox = mandatoryCheckbox;
            OptionalCheckbox = optionalCheckbox;
            MarketingRadio = marketingRadio;

            SubmitButton.Enabled = false;

            BindInputInteractions();
        }

        public CheckBoxAndError MandatoryCheckbox { get; set; }

        public CheckBoxAndError OptionalCheckbox { get; set; }

        public RadioGroupInputAndError MarketingRadio { get; set; }
    }
}
