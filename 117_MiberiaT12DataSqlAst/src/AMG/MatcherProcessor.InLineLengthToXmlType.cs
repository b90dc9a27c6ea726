/*
 * Matchers that test whether an AST compound is one specific node type and then check that node's
 * properties against sub-matchers supplied to the constructor. Match returns a single result: it
 * starts from a success, merges each property's result in with Combine, and returns the first
 * failing property result as soon as one appears. MultiMatchCompound is the backtracking form: it
 * threads a running result through nested loops, one per property, and yields every combination
 * that all property matchers accept. Properties held by an OptionMatcher match only when the
 * node's HasValue agrees with the matcher's Specified flag. GenerateMatchinePattern writes the
 * same structure out as pattern text.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;



namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
public partial class TdInLineLengthMatcher: BaseTypeMatcher
{

	/// <summary>
	/// Yields each result from LengthValuePropMatcher for the node's LengthValue, starting from
	/// currBs. The property goes through MultiMatchAtom rather than MultiMatchCompound. A compound
	/// of any other type gives an empty sequence.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdInLineLength tdInLineLength)
		{
			foreach(IMatchResult match in LengthValuePropMatcher.MultiMatchAtom(tdInLineLength.LengthValue, combined, ctxt))
			{
				combined = match;
				yield return combined;
			}
		}

		yield break;
	}

    /// <summary>
    /// Writes "(TdInLineLength _: ((@`_.LengthValue` :" followed by the sub-matcher's pattern and
    /// then ")))". The three closing parentheses balance the three opened before the property.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdInLineLength _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.LengthValue` :");
		LengthValuePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdJsonType nodes on three optional properties: Length, InLineLength and
/// CharacterSetOrStorage. Each is paired with an OptionMatcher that may leave the property
/// unspecified.
/// </summary>
public class TdJsonTypeMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: Length MATCHER 
	//
	OptionMatcher LengthPropMatcher;

	//
	// REGISTRANT: InLineLength MATCHER 
	//
	OptionMatcher InLineLengthPropMatcher;

	//
	// REGISTRANT: CharacterSetOrStorage MATCHER 
	//
	OptionMatcher CharacterSetOrStoragePropMatcher;

	/// <summary>
	/// Both Match and MultiMatchCompound test the properties in this constructor order, so a Length
	/// failure stops matching before InLineLength is looked at.
	/// </summary>
	public TdJsonTypeMatcher(OptionMatcher LengthPropMatcher, OptionMatcher InLineLengthPropMatcher, OptionMatcher CharacterSetOrStoragePropMatcher)
	{
		this.LengthPropMatcher = LengthPropMatcher;

		this.InLineLengthPropMatcher = InLineLengthPropMatcher;

		this.CharacterSetOrStoragePropMatcher = CharacterSetOrStoragePropMatcher;

	}

	/// <summary>
	/// Returns MatchResult.Fail for any compound that is not a TdJsonType. Otherwise it checks the
	/// three properties in order and combines their results into one.
	/// </summary>
	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdJsonType tdJsonType)
        {
	        IMatchResult result = new MatchResult(true);

			IMatchResult res;
            // A property matches only when node and matcher agree. If both have a value, the
            // sub-matcher decides. If neither does, the property counts as a plain success. Any
            // mix of the two fails.
            if(tdJsonType.Length.HasValue&& LengthPropMatcher.Specified)
            {
				res = LengthPropMatcher.Matcher.MatchCompound(tdJsonType.Length.Value);
			}
            else if(!tdJsonType.Length.HasValue&& !LengthPropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                // For example, a node whose Length has a value, paired with a LengthPropMatcher
                // that is not Specified, fails here before the sub-matcher is ever called.
                res = MatchResult.Fail;
            }

            // The failing result is returned as it is, not replaced by MatchResult.Fail. The later
            // properties are not examined.
            if(!res.Success)
            {
                return res;
            }

            // Combine folds this property's result into the running result, so the value returned
            // at the end holds all three.
            result = result.Combine(res);

			if(tdJsonType.InLineLength.HasValue&& InLineLengthPropMatcher.Specified)
            {
				res = InLineLengthPropMatcher.Matcher.MatchCompound(tdJsonType.InLineLength.Value);
			}
            else if(!tdJsonType.InLineLength.HasValue&& !InLineLengthPropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                res = MatchResult.Fail;
            }

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

			if(tdJsonType.CharacterSetOrStorage.HasValue&& CharacterSetOrStoragePropMatcher.Specified)
            {
				res = CharacterSetOrStoragePropMatcher.Matcher.MatchCompound(tdJsonType.CharacterSetOrStorage.Value);
			}
            else if(!tdJsonType.CharacterSetOrStorage.HasValue&& !CharacterSetOrStoragePropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                res = MatchResult.Fail;
            }

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);


           return result;
        }

        return MatchResult.Fail;
    }



	/// <summary>
	/// Backtracking match that nests one loop per property. Each level starts from the result
	/// produced by the level outside it, so every yielded result carries the combined state of all
	/// three properties.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdJsonType tdJsonType)
		{
			IEnumerable<IMatchResult> matchesLengthProp;
			if(tdJsonType.Length.HasValue && LengthPropMatcher.Specified)
			{
				matchesLengthProp = LengthPropMatcher.Matcher.MultiMatchCompound(tdJsonType.Length.Value,combined,ctxt);
			}
			else if(!tdJsonType.Length.HasValue && !LengthPropMatcher.Specified)
			{
				// When the property is absent on both node and matcher, a one-element sequence
				// holding the current result lets the next level run unchanged.
				matchesLengthProp = MatchResult.SingleElementSequence(combined);
			}
			else
			{
				// A presence mismatch on Length ends the sequence with no results.
				yield break;
			}

			foreach(IMatchResult matchLengthProp in matchesLengthProp)
			{
				// combined is overwritten with the current outer match, so the InLineLength
				// sub-matcher builds on this match and not on currBs.
				combined = matchLengthProp;

				IEnumerable<IMatchResult> matchesInLineLengthProp;
				if(tdJsonType.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
				{
					matchesInLineLengthProp = InLineLengthPropMatcher.Matcher.MultiMatchCompound(tdJsonType.InLineLength.Value,combined,ctxt);
				}
				else if(!tdJsonType.InLineLength.HasValue && !InLineLengthPropMatcher.Specified)
				{
					matchesInLineLengthProp = MatchResult.SingleElementSequence(combined);
				}
				else
				{
					// Leaving the outer loop also ends the sequence, because only the final yield
					// break follows it. The presence test does not depend on the loop variable, so
					// it gives the same answer on every pass.
					break;
				}

				foreach(IMatchResult matchInLineLengthProp in matchesInLineLengthProp)
				{
					combined = matchInLineLengthProp;

					IEnumerable<IMatchResult> matchesCharacterSetOrStorageProp;
					if(tdJsonType.CharacterSetOrStorage.HasValue && CharacterSetOrStoragePropMatcher.Specified)
					{
						matchesCharacterSetOrStorageProp = CharacterSetOrStoragePropMatcher.Matcher.MultiMatchCompound(tdJsonType.CharacterSetOrStorage.Value,combined,ctxt);
					}
					else if(!tdJsonType.CharacterSetOrStorage.HasValue && !CharacterSetOrStoragePropMatcher.Specified)
					{
						matchesCharacterSetOrStorageProp = MatchResult.SingleElementSequence(combined);
					}
					else
					{
						yield break;
					}

					foreach(IMatchResult matchCharacterSetOrStorageProp in matchesCharacterSetOrStorageProp)
					{
						combined = matchCharacterSetOrStorageProp;

						// Each yielded result is one full combination. For example, 2 Length
						// matches times 3 InLineLength matches times 1 CharacterSetOrStorage match
						// yields 6 results.
						yield return combined;
					}
				}
			}
		}
		
		yield break;
	}

    /// <summary>
    /// Writes one "(@`_.Prop` : ...)" group per property, joined by "&amp;", all inside
    /// "(TdJsonType _: (" and "))".
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdJsonType _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Length` :");
		LengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.InLineLength` :");
		InLineLengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.CharacterSetOrStorage` :");
		CharacterSetOrStoragePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdLongDataType nodes through a single required DataType property, using a plain IMatcher
/// with no presence test.
/// </summary>
public class TdLongDataTypeMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: DataType MATCHER 
	//
	IMatcher DataTypePropMatcher;

	public TdLongDataTypeMatcher(IMatcher DataTypePropMatcher)
	{
		this.DataTypePropMatcher = DataTypePropMatcher;

	}

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdLongDataType tdLongDataType)
        {
	        IMatchResult result = new MatchResult(true);

            IMatchResult res;
			// DataType is passed straight to the sub-matcher. Success or failure depends only on
			// that matcher.
			res = DataTypePropMatcher.MatchCompound(tdLongDataType.DataType);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);
           return result;
        }

        return MatchResult.Fail;
    }



	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdLongDataType tdLongDataType)
		{
			// Yields every DataType match built on currBs. A compound of any other type yields
			// nothing.
			foreach(IMatchResult match in DataTypePropMatcher.MultiMatchCompound(tdLongDataType.DataType, combined,ctxt))
			{
				combined = match;
				yield return combined;
			}
		}

		yield break;
	}

    /// <summary>
    /// Produces "(TdLongDataType _: ((@`_.DataType` :" plus the sub-pattern and ")))".
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdLongDataType _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.DataType` :");
		DataTypePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdPeriodType nodes through their DateTime property alone.
/// </summary>
public class TdPeriodTypeMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: DateTime MATCHER 
	//
	IMatcher DateTimePropMatcher;

	public TdPeriodTypeMatcher(IMatcher DateTimePropMatcher)
	{
		this.DateTimePropMatcher = DateTimePropMatcher;

	}

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdPeriodType tdPeriodType)
        {
	        IMatchResult result = new MatchResult(true);

            IMatchResult res;
			// The whole outcome rests on DateTimePropMatcher. A failure is returned unchanged.
			res = DateTimePropMatcher.MatchCompound(tdPeriodType.DateTime);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);
           return result;
        }

        return MatchResult.Fail;
    }



	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdPeriodType tdPeriodType)
		{
			// Each DateTime match is yielded in turn. Nothing is yielded for other node types.
			foreach(IMatchResult match in DateTimePropMatcher.MultiMatchCompound(tdPeriodType.DateTime, combined,ctxt))
			{
				combined = match;
				yield return combined;
			}
		}

		yield break;
	}

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdPeriodType _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.DateTime` :");
		DateTimePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdPrecisionIntegerUndefined nodes by type alone, since this matcher checks no
/// properties.
/// </summary>
public class TdPrecisionIntegerUndefinedMatcher: BaseTypeMatcher
{

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdPrecisionIntegerUndefined tdPrecisionIntegerUndefined)
        {
	        // Any compound of the right type succeeds with a fresh success result.
	        IMatchResult result = new MatchResult(true);

           return result;
        }

        return MatchResult.Fail;
    }

	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdPrecisionIntegerUndefined tdPrecisionIntegerUndefined)
		{
			// The current result is passed on untouched exactly once, so a surrounding
			// MultiMatchCompound continues with no added state.
			yield return combined;
		}
		else
		{
			yield break;
		}
	}

    /// <summary>
    /// The pattern is only "(TdPrecisionIntegerUndefined _)" because there are no property groups.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdPrecisionIntegerUndefined _");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdPrecisionNonNumericLiteral nodes through their Value property, using a required
/// IMatcher.
/// </summary>
public class TdPrecisionNonNumericLiteralMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: Value MATCHER 
	//
	IMatcher ValuePropMatcher;

	public TdPrecisionNonNumericLiteralMatcher(IMatcher ValuePropMatcher)
	{
		this.ValuePropMatcher = ValuePropMatcher;

	}

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdPrecisionNonNumericLiteral tdPrecisionNonNumericLiteral)
        {
	        IMatchResult result = new MatchResult(true);

            IMatchResult res;
			// Value goes to the sub-matcher directly. No HasValue test is made, unlike the
			// OptionMatcher properties.
			res = ValuePropMatcher.MatchCompound(tdPrecisionNonNumericLiteral.Value);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);
           return result;
        }

        return MatchResult.Fail;
    }



	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdPrecisionNonNumericLiteral tdPrecisionNonNumericLiteral)
		{
			// Each Value match built on currBs is yielded. Other node types give an empty
			// sequence.
			foreach(IMatchResult match in ValuePropMatcher.MultiMatchCompound(tdPrecisionNonNumericLiteral.Value, combined,ctxt))
			{
				combined = match;
				yield return combined;
			}
		}

		yield break;
	}

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdPrecisionNonNumericLiteral _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Value` :");
		ValuePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdSTGeometry nodes on three optional properties (Syssubtlib, GeometryLength,
/// InLineLength), with the same presence rules as TdJsonTypeMatcher.
/// </summary>
public class TdSTGeometryMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: Syssubtlib MATCHER 
	//
	OptionMatcher SyssubtlibPropMatcher;

	//
	// REGISTRANT: GeometryLength MATCHER 
	//
	OptionMatcher GeometryLengthPropMatcher;

	//
	// REGISTRANT: InLineLength MATCHER 
	//
	OptionMatcher InLineLengthPropMatcher;

	public TdSTGeometryMatcher(OptionMatcher SyssubtlibPropMatcher, OptionMatcher GeometryLengthPropMatcher, OptionMatcher InLineLengthPropMatcher)
	{
		this.SyssubtlibPropMatcher = SyssubtlibPropMatcher;

		this.GeometryLengthPropMatcher = GeometryLengthPropMatcher;

		this.InLineLengthPropMatcher = InLineLengthPropMatcher;

	}

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdSTGeometry tdSTGeometry)
        {
	        IMatchResult result = new MatchResult(true);

			IMatchResult res;
            // Syssubtlib is checked first. A present value needs a Specified matcher, and an
            // absent value needs an unspecified one.
            if(tdSTGeometry.Syssubtlib.HasValue&& SyssubtlibPropMatcher.Specified)
            {
				res = SyssubtlibPropMatcher.Matcher.MatchCompound(tdSTGeometry.Syssubtlib.Value);
			}
            else if(!tdSTGeometry.Syssubtlib.HasValue&& !SyssubtlibPropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                res = MatchResult.Fail;
            }

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

			if(tdSTGeometry.GeometryLength.HasValue&& GeometryLengthPropMatcher.Specified)
            {
				res = GeometryLengthPropMatcher.Matcher.MatchCompound(tdSTGeometry.GeometryLength.Value);
			}
            else if(!tdSTGeometry.GeometryLength.HasValue&& !GeometryLengthPropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                // A GeometryLength present on only one side fails, and the failure is returned by
                // the check just below.
                res = MatchResult.Fail;
            }

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

			if(tdSTGeometry.InLineLength.HasValue&& InLineLengthPropMatcher.Specified)
            {
				res = InLineLengthPropMatcher.Matcher.MatchCompound(tdSTGeometry.InLineLength.Value);
			}
            else if(!tdSTGeometry.InLineLength.HasValue&& !InLineLengthPropMatcher.Specified)
			{
			    res = new MatchResult(true);
		    }
            else
            {
                res = MatchResult.Fail;
            }

            if(!res.Success)
            {
                return res;
            }

            // After InLineLength is folded in, the result holds all three property results.
            result = result.Combine(res);


           return result;
        }

        return MatchResult.Fail;
    }



	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdSTGeometry tdSTGeometry)
		{
			IEnumerable<IMatchResult> matchesSyssubtlibProp;
			if(tdSTGeometry.Syssubtlib.HasValue && SyssubtlibPropMatcher.Specified)
			{
				matchesSyssubtlibProp = SyssubtlibPropMatcher.Matcher.MultiMatchCompound(tdSTGeometry.Syssubtlib.Value,combined,ctxt);
			}
			else if(!tdSTGeometry.Syssubtlib.HasValue && !SyssubtlibPropMatcher.Specified)
			{
				matchesSyssubtlibProp = MatchResult.SingleElementSequence(combined);
			}
			else
			{
				// A Syssubtlib mismatch yields no results at all.
				yield break;
			}

			foreach(IMatchResult matchSyssubtlibProp in matchesSyssubtlibProp)
			{
				combined = matchSyssubtlibProp;

				IEnumerable<IMatchResult> matchesGeometryLengthProp;
				if(tdSTGeometry.GeometryLength.HasValue && GeometryLengthPropMatcher.Specified)
				{
					matchesGeometryLengthProp = GeometryLengthPropMatcher.Matcher.MultiMatchCompound(tdSTGeometry.GeometryLength.Value,combined,ctxt);
				}
				else if(!tdSTGeometry.GeometryLength.HasValue && !GeometryLengthPropMatcher.Specified)
				{
					matchesGeometryLengthProp = MatchResult.SingleElementSequence(combined);
				}
				else
				{
					// This exits the Syssubtlib loop and reaches the final yield break, ending the
					// sequence just as yield break would.
					break;
				}

				foreach(IMatchResult matchGeometryLengthProp in matchesGeometryLengthProp)
				{
					combined = matchGeometryLengthProp;

					IEnumerable<IMatchResult> matchesInLineLengthProp;
					if(tdSTGeometry.InLineLength.HasValue && InLineLengthPropMatcher.Specified)
					{
						matchesInLineLengthProp = InLineLengthPropMatcher.Matcher.MultiMatchCompound(tdSTGeometry.InLineLength.Value,combined,ctxt);
					}
					else if(!tdSTGeometry.InLineLength.HasValue && !InLineLengthPropMatcher.Specified)
					{
						matchesInLineLengthProp = MatchResult.SingleElementSequence(combined);
					}
					else
					{
						yield break;
					}

					foreach(IMatchResult matchInLineLengthProp in matchesInLineLengthProp)
					{
						combined = matchInLineLengthProp;

						// Each yield is one consistent set of matches for the three properties, in
						// constructor order.
						yield return combined;
					}
				}
			}
		}
		
		yield break;
	}

    /// <summary>
    /// The three property groups are joined by "&amp;" in the order Syssubtlib, GeometryLength,
    /// InLineLength.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdSTGeometry _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Syssubtlib` :");
		SyssubtlibPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.GeometryLength` :");
		GeometryLengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.InLineLength` :");
		InLineLengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdSysubtlib nodes by type only. It has no properties and no constructor arguments.
/// </summary>
public class TdSysubtlibMatcher: BaseTypeMatcher
{

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdSysubtlib tdSysubtlib)
        {
	        IMatchResult result = new MatchResult(true);

           return result;
        }

        return MatchResult.Fail;
    }

	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdSysubtlib tdSysubtlib)
		{
			// The running result is yielded once and unchanged when the type matches.
			yield return combined;
		}
		else
		{
			yield break;
		}
	}

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdSysubtlib _");
		builder.Append(")");
	}

}
/// <summary>
/// Matches TdVarDateType nodes through three required properties: Length, FormatInValue and
/// FormatOutValue. All use plain IMatchers with no HasValue tests.
/// </summary>
public class TdVarDateTypeMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: Length MATCHER 
	//
	IMatcher LengthPropMatcher;

	//
	// REGISTRANT: FormatInValue MATCHER 
	//
	IMatcher FormatInValuePropMatcher;

	//
	// REGISTRANT: FormatOutValue MATCHER 
	//
	IMatcher FormatOutValuePropMatcher;

	public TdVarDateTypeMatcher(IMatcher LengthPropMatcher, IMatcher FormatInValuePropMatcher, IMatcher FormatOutValuePropMatcher)
	{
		this.LengthPropMatcher = LengthPropMatcher;

		this.FormatInValuePropMatcher = FormatInValuePropMatcher;

		this.FormatOutValuePropMatcher = FormatOutValuePropMatcher;

	}

	public override IMatchResult Match( ICompound compound)
    {
		if(compound is T12Data.Sql.Ast.TdVarDateType tdVarDateType)
        {
	        IMatchResult result = new MatchResult(true);

            IMatchResult res;
			// Every property is passed to its matcher regardless of value. The first failure is
			// returned and stops the check.
			res = LengthPropMatcher.MatchCompound(tdVarDateType.Length);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

			res = FormatInValuePropMatcher.MatchCompound(tdVarDateType.FormatInValue);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

			res = FormatOutValuePropMatcher.MatchCompound(tdVarDateType.FormatOutValue);

            if(!res.Success)
            {
                return res;
            }

            result = result.Combine(res);

           return result;
        }

        return MatchResult.Fail;
    }



	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult combined = currBs;

		if(compound is T12Data.Sql.Ast.TdVarDateType tdVarDateType)
		{
			// Three nested loops give the cross product of property matches. An empty sequence at
			// any level yields nothing for that branch.
			foreach(IMatchResult matchLengthProp in LengthPropMatcher.MultiMatchCompound(tdVarDateType.Length,combined,ctxt))
			{
				combined = matchLengthProp;

				foreach(IMatchResult matchFormatInValueProp in FormatInValuePropMatcher.MultiMatchCompound(tdVarDateType.FormatInValue,combined,ctxt))
				{
					combined = matchFormatInValueProp;

					foreach(IMatchResult matchFormatOutValueProp in FormatOutValuePropMatcher.MultiMatchCompound(tdVarDateType.FormatOutValue,combined,ctxt))
					{
						combined = matchFormatOutValueProp;

						yield return combined;
					}
				}
			}
		}
		
		yield break;
	}

    /// <summary>
    /// The pattern lists Length, FormatInValue and FormatOutValue as "&amp;"-joined groups inside
    /// "(TdVarDateType _: (" and "))".
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("TdVarDateType _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Length` :");
		LengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.FormatInValue` :");
		FormatInValuePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.FormatOutValue` :");
		FormatOutValuePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}

}
public partial class TdXmlTypeMatcher: BaseTypeMatcher
{

	//
	// REGISTRANT: Xml MATCHER 
	//
	IMatcher XmlPropMatcher;

	//
	// REGISTRANT: Length MATCHER 
	//
	OptionMatcher LengthPropMatcher;

	//
	// REGISTRANT: InLineLength MATCHER 
	//
	OptionMatcher InLineLengthPropMatcher;

	/// <summary>
	/// Xml is held as a required IMatcher, while Length and InLineLength are OptionMatchers. Those
	/// two can therefore be checked against presence on the node, in the way TdJsonTypeMatcher
	/// does.
	/// </summary>
	public TdXmlTypeMatcher(IMatcher XmlPropMatcher, OptionMatcher LengthPropMatcher, OptionMatcher InLineLengthPropMatcher)
	{
		this.XmlPropMatcher = XmlPropMatcher;

		this.LengthPropMatcher = LengthPropMatcher;

		this.InLineLengthPropMatcher = InLineLengthPropMatcher;

	}
}
    }
}
