namespace NormeTo.Core
{
    using System.Globalization;

    /// <summary>
    /// This class represents the transfer amount of a new remittance.
    /// </summary>
    public class TransferAmountItem : AbstractNewRemittanceItem, IResettable
    {
        /// <summary>
        /// The amount value of this TransferAmountItem instance.
        /// </summary>
        private decimal? value;

        /// <summary>
        /// The value string of this TransferAmountItem instance, that represents the amount.
        /// </summary>
        private string valueString;

        /// <summary>
        /// Gets a value indicating whether this instance contain a changed value that differs
        /// the model's default amount of 0 euro.
        /// </summary>
        /// <value>
        /// True if this instance contains a changed value that does not represent the model's
        /// default, otherwise false.
        /// </value>
        public bool HasValueChanged
        {
            get
            {
                // A null Value compares unequal to zero under lifted comparison, so a cleared or
                // unparsable amount also counts as changed.
                return this.Value != decimal.Zero;
            }
        }

        /// <summary>
        /// Gets or sets the amount value of this TransferAmountItem instance.
        /// </summary>
        /// <value>
        /// The amount value of this TransferAmountItem instance.
        /// </value>
        public decimal? Value
        {
            get
            {
                return this.value;
            }

            set
            {
                // Value is decimal?, so this calls the decimal overload; the ValueString setter
                // calls the string overload.
                this.SetValue(value);
                this.RaiseValueRelatedPropertiesChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value string of this TransferAmountItem instance, that represents the
        /// amount.
        /// </summary>
        /// <value>
        /// The value string of this TransferAmountItem instance, that represents the amount.
        /// </value>
        public string ValueString
        {
            get
            {
                return this.valueString;
            }

            set
            {
                // The raw text is stored even when it fails to parse, so invalid input stays in
                // ValueString while Value becomes null.
                this.SetValue(value);
                this.RaiseValueRelatedPropertiesChanged();
            }
        }

        /// <summary>
        /// Gets the currency symbol of the amount.
        /// </summary>
        /// <value>
        /// The euro currency symbol.
        /// </value>
        public string Currency
        {
            get
            {
                return "€";
            }
        }

        /// <summary>
        /// Sets the value of this TransferAmountItem instance to the specified valueString.
        /// </summary>
        /// <param name="valueString">
        /// The value to which to set the value of this TransferAmountItem instance.
        /// </param>
        private void SetValue(string valueString)
        {
            this.valueString = valueString;

            // AllowLeadingSign is absent, so text such as "-5" fails to parse and yields null.
            // Currency symbols and exponents are rejected too.
            NumberStyles numberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;

            if (string.IsNullOrWhiteSpace(valueString))
            {
                this.value = null;
                return;
            }

            decimal value;

            // Parsing uses the current culture's separators. Text with more than two decimal
            // places, such as "12.345" under an English culture, clears Value rather than rounding
            // it.
            if (!decimal.TryParse(valueString, numberStyle, CultureInfo.CurrentCulture, out value) || value.GetNumberOfDecimalPlaces() > 2)
            {
                this.value = null;
                return;
            }

            this.value = value;
        }

        /// <summary>
        /// Sets the value of this TransferAmountItem instance to the specified value.
        /// </summary>
        /// <param name="value">
        /// The value to which to set the value string wof this TransferAmountItem instance.
        /// </param>
        private void SetValue(decimal? value)
        {
            // Null or negative amounts clear both fields, leaving Value null and ValueString
            // empty.
            if (value.HasValue && value >= decimal.Zero)
            {
                // Value is rebuilt from the formatted text in the same culture, so Value always
                // equals what ValueString parses to.
                string stringValue = value.Value.ToStringTruncatedToTwoDecimalPlaces(CultureInfo.CurrentCulture);
                this.SetValue(stringValue);

                return;
            }

            this.value = null;
            this.valueString = string.Empty;
        }

        /// <summary>
        /// Raises that the <see cref="Value"/>, <see cref="ValueString"/> and its own
        /// <see cref="AbstractNewRemittanceItem.ValueChanged"/> have changed its value.
        /// </summary>
        private void RaiseValueRelatedPropertiesChanged()
        {
            // Notifications are raised only after both fields are updated, so listeners see a
            // consistent pair.
            this.RaisePropertyChanged(() => this.Value);

            this.RaisePropertyChanged(() => this.ValueString);

            this.RaiseValueChanged();
        }

        /// <summary>
        /// Sets this <see cref="TransferAmountItem"/> to its initial state, i.e. sets
        /// <see cref="TransferAmountItem.Value"/> to 0 euro.
        /// </summary>
        public void Reset()
        {
            // This goes through the setter, so a reset raises the same notifications, and
            // ValueString becomes the current culture's text for zero.
            this.Value = decimal.Zero;
        }
    }
}
