/*
 * Attaches the sender and the first-chance flag to an exception's Data dictionary under fixed
 * keys.
 */
using System;
using System.Collections;

namespace Miberia.Common.Tasks
{
	public static class ExceptionExtensions
	{
		public const string Sender = "Sender";
		public const string IsFirstChance = "IsFirstChance";

		public static void SetData(this Exception exception, object sender, bool isFirstChance)
		{
			IDictionary data = exception.Data;
			// The sender is stored as ToString() text. A null sender leaves any existing entry
			// untouched.
			if (sender != null)
				data[Sender] = sender.ToString();
			data[IsFirstChance] = isFirstChance;
		}
	}
}
