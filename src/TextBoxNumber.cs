using System.Globalization;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>Reads the number typed in an option text box.</summary>
    static class TextBoxNumber
    {
        /// <summary>The box's text as a number: a dot or a comma is read as the decimal
        /// separator, whatever the culture. Throws on empty or non-numeric text.</summary>
        public static double Number(this Command command) =>
            double.Parse(command.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
    }
}
