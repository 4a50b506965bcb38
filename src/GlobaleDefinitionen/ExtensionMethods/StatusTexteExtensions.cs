using System.ComponentModel;
using System.Reflection;
using GlobaleDefinitionen.Enums;

namespace GlobaleDefinitionen.ExtensionMethods
{
    public static class StatusTexteExtensions
    {
        /// <summary>
        /// The display text of the status; a value without a text gives its number.
        /// </summary>
        public static string GetText(this StatusTexte status)
        {
            FieldInfo feld = typeof(StatusTexte).GetField(status.ToString());
            DescriptionAttribute text = feld == null ? null : feld.GetCustomAttribute<DescriptionAttribute>();
            return text == null ? status.ToString() : text.Description;
        }
    }
}
