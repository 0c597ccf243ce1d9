using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace Utility.Wpf
{
    /// <summary>
    /// Accepts a non-blank file name without invalid file name characters. ErrorContent is an
    /// ArgumentException that callers may throw as is.
    /// </summary>
    public class FileNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string name = value as string;
            if (string.IsNullOrWhiteSpace(name))
                return new ValidationResult(false, new ArgumentException("The name is empty."));
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Trim('.').Length == 0)
                return new ValidationResult(false, new ArgumentException("'" + name + "' is not a valid file name."));
            return ValidationResult.ValidResult;
        }
    }
}
