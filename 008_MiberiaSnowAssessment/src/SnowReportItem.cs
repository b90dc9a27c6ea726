using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Snow report item class
/// </summary>
public abstract class SnowReportItem : IReportField
{
	/// <summary>
	/// A property holding this marker matches any value in equality checks.
	/// </summary>
	protected const string IgnoreStringValue = "<SC_IGNORE>";
	
	/// <inheritdoc/>
	public override bool Equals(object obj)
	{
		if (obj is null || obj.GetType() != this.GetType())
		{
			return false;
		}
		
		// Compares every public property as text; both sides empty, or either side holding the
		// ignore marker, counts as equal.
		return this.GetType().GetProperties().All(property => IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(obj)?.ToString()));
	}

	/// <inheritdoc/>
	public override int GetHashCode()
	{
		// Equals lets the ignore marker match any value, so no property text can feed the hash;
		// only the runtime type, which Equals also requires to match, is used.
		return EqualityComparer<object>.Default.GetHashCode(this.GetType());
	}

	/// <inheritdoc/>
	public override string ToString()
	{
		var type = this.GetType();
        var builder = new StringBuilder();
        
        builder.AppendLine("-----------------------------------------------------");
        
        foreach (var property in type.GetProperties())
        {
	        builder.AppendLine("\t" + property.Name + ": " + property.GetValue(this));
        }
        
        builder.AppendLine("-----------------------------------------------------");
        
        return builder.ToString();
	}

	#region Auxiliary methods

	/// <summary>
	/// A null self value that is not matched by the rules above is never equal.
	/// </summary>
	protected static bool IsPropertyEqual(string selfProperty, string otherProperty)
	{
		if (string.IsNullOrEmpty(selfProperty) && string.IsNullOrEmpty(otherProperty))
		{
			return true;
		}

		if (selfProperty == IgnoreStringValue || otherProperty == IgnoreStringValue)
		{
			return true;
		}
		
		return selfProperty?.Equals(otherProperty) ?? false;
    }

	#endregion

}
