/*
 * Supplies cast defaults as an MEF export. Each named import is optional, and a missing or null
 * value falls back to a fixed string, so no property is null after construction and none can
 * change afterward.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
	[Export]
	public class CastTransformationObject
	{
		[ImportingConstructor]
		public CastTransformationObject(
			[Import("CharacterToApproximateNumber", AllowDefault = true)]
            string characterToApproximateNumber = null,
            [Import("DefaultDateFormat", AllowDefault = true)]
			string defaultDateFormat = null,
            [Import("DefaultTimeFormat", AllowDefault = true)]
			string defaultTimeFormat = null,
            [Import("DefaultTimestampFormat", AllowDefault = true)]
			string defaultTimestampFormat = null,
            [Import("DefaultTimezoneFormat", AllowDefault = true)]
			string defaultTimezoneFormat = null
		)

		{
			CharacterToApproximateNumber = characterToApproximateNumber ?? "10";
			// With no "DefaultDateFormat" export, the parameter arrives as null and this line
			// stores "YYYY/MM/DD".
			DefaultDateFormat = defaultDateFormat ?? "YYYY/MM/DD";
			DefaultTimeFormat = defaultTimeFormat ?? "HH:MI:SS.FF6";
			DefaultTimestampFormat = defaultTimestampFormat ?? "YYYY/MM/DD HH:MI:SS.FF6";
			DefaultTimezoneFormat = defaultTimezoneFormat ?? "GMT-5";
		}

		public string CharacterToApproximateNumber { get; }

		public string DefaultDateFormat { get; }

		public string DefaultTimeFormat { get; }

		public string DefaultTimestampFormat { get; }

		public string DefaultTimezoneFormat { get; }
	}
}
