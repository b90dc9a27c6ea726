/*
 * Represents a five-part keyword node: an optional Not followed by Substitutable, At, All and
 * Levels, exposed as slots 0 to 4 in that order. The internal constructors throw
 * ArgumentNullException for the first null among the four required keywords, while Not may be an
 * empty Option. Copy and Replace rebuild through OraEmit.Instance.CreateSubstitutableAtAllLevels,
 * and the Serializer writes and reads the parts in slot order. The Builder tracks only whether Not
 * is present; on a copy the four required keywords come from the origin.
 */
#pragma warning disable 1591
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node that represents SubstitutableAtAllLevels.
    /// </summary>
    public class OraSubstitutableAtAllLevels : OraCompound
    {
        public readonly Option<SqlKeyword> Not;
        public readonly OraKeyword Substitutable;
        public readonly SqlKeyword At;
        public readonly SqlKeyword All;
        public readonly OraKeyword Levels;
        public const string NodeName = "SubstitutableAtAllLevels";
        
		private static NodeFactory factory;

		/// <summary>
		/// Unique Key
		/// </summary>
		const long uniqueKey = 639276723780838305L;
		
		/// <summary>
		/// Checks run in slot order, so with At and Levels both null the exception names At. Not is
		/// not checked because an empty Option is valid.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels)
		{
			string missingMemberName = substitutable == null ? "Substitutable" : at == null ? "At" : all == null ? "All" : levels == null ? "Levels" : null;
			
			if(missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "OraSubstitutableAtAllLevels must not contain null members.");
			}
			
			return true;
		}
		
		/// <summary>
		/// The check runs before chaining; when it passes, not goes through unchanged, and default
		/// is never used because a failed check throws rather than returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubstitutableAtAllLevels(Option<SqlKeyword> not, OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels) : this(MemberValidation(substitutable, at, all, levels) ? not : default, substitutable, at, all, levels, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraSubstitutableAtAllLevels(Option<SqlKeyword> not, OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(substitutable, at, all, levels) ? not : default, substitutable, at, all, levels) { }

		/// <summary>
		/// Assigns all five parts without checks; the Serializer calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubstitutableAtAllLevels(Option<SqlKeyword> not, OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels, int __filler)
			: base(0)
		{
			Not = not;
			Substitutable = substitutable;
			At = at;
			All = all;
			Levels = levels;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraSubstitutableAtAllLevels(ref LocationInfo locationInfo, Option<SqlKeyword> not, OraKeyword substitutable, SqlKeyword at, SqlKeyword all, OraKeyword levels)
			: base(ref locationInfo, false)
		{
			Not = not;
			Substitutable = substitutable;
			At = at;
			All = all;
			Levels = levels;
		}
		
		/// <summary>
		/// This and the error constructors below leave every part unset: the required keywords null
		/// and Not at its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubstitutableAtAllLevels(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraSubstitutableAtAllLevels(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraSubstitutableAtAllLevels(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraSubstitutableAtAllLevels(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get { return OraConstants.SubstitutableAtAllLevels; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Not fills slot 0 through its own Fill, so the indexes stay fixed and the
				// required keywords are always at 1 to 4.
				case 0: return Not.Fill(ref slot);
				case 1: return slot.Fill((Atom)Substitutable );
				case 2: return slot.Fill((Atom)At );
				case 3: return slot.Fill((Atom)All );
				case 4: return slot.Fill((Atom)Levels );
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Five slots, matching the cases in GetSlot; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraSubstitutableAtAllLevels, OraSubstitutableAtAllLevels.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only Not can change on copy: null keeps the current Option, true sets the Not keyword
		/// and false empties it. For example Copy(false) on NOT SUBSTITUTABLE AT ALL LEVELS gives
		/// SUBSTITUTABLE AT ALL LEVELS with the same four keyword instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSubstitutableAtAllLevels Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var instance = OraEmit.Instance.CreateSubstitutableAtAllLevels(not.HasValue ? (not.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty) : Not, Substitutable, At, All, Levels );
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Apply runs on each part left to right, Not first, and the results feed a new node.
			return OraEmit.Instance.CreateSubstitutableAtAllLevels(ctx.Apply(Not), ctx.Apply(Substitutable), ctx.Apply(At), ctx.Apply(All), ctx.Apply(Levels) );
		}

		/// <summary>
		/// Node Factory class
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSubstitutableAtAllLevels, OraSubstitutableAtAllLevels.Builder>
		{
			protected override OraSubstitutableAtAllLevels CreateErrorNode(ref LocationInfo location)
			{
				return new OraSubstitutableAtAllLevels(ref location);
			}
			
			protected override OraSubstitutableAtAllLevels CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSubstitutableAtAllLevels(text);
			}
			
			public override OraSubstitutableAtAllLevels.Builder CreateBuilder(OraSubstitutableAtAllLevels node)
			{
				return new OraSubstitutableAtAllLevels.Builder(node);
			}
		}

		/// <summary>
		/// Serializer class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSubstitutableAtAllLevels>
		{
			/// <summary>
			/// Gets the key.
			/// </summary>
			/// <value>The key.</value>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraSubstitutableAtAllLevels node, SerializerContext ctx)
			{
				node.Not.Serialize(ctx);
				ctx.Write<OraKeyword>(node.Substitutable );
				ctx.Write<SqlKeyword>(node.At );
				ctx.Write<SqlKeyword>(node.All );
				ctx.Write<OraKeyword>(node.Levels );
			}
			
			protected override OraSubstitutableAtAllLevels CreateObject(SerializerContext ctx)
			{
				// Argument order matches WriteChildren: the Option, then Substitutable, At, All
				// and Levels. A cast throws InvalidCastException if a read value has another type.
				return new OraSubstitutableAtAllLevels(Option<SqlKeyword>.Read(ctx), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Node Builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSubstitutableAtAllLevels>
		{
			/// <summary>
			/// Null means no change to Not; true or false sets it explicitly.
			/// </summary>
			bool? not;
			
			public Builder (OraSubstitutableAtAllLevels origin = null)
				: base(origin)
			{
				if(origin != null)
				{

					// An origin with Not sets the field to true; without Not it stays null, which
					// Copy also reads as keeping the current Option, so the origin's form survives
					// a round trip.
					if(origin.Not.HasValue)
					{
						not = origin.Not.HasValue;
					}
				}
			}

			public override int TypeId
			{ 
				get { return OraConstants.SubstitutableAtAllLevels; }
			}

			public bool? Not
			{
				get
				{
					return not;
				}
				
				set
				{
					not = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin only the not flag goes to Copy, so the four keywords are reused.
			/// Without one, OraEmit.Instance.SubstitutableAtAllLevels gets the flag and comments,
			/// and a missing-member ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraSubstitutableAtAllLevels BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(not, CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.SubstitutableAtAllLevels(not, Comments );
				}
				catch(ArgumentNullException missingMember)
				{
					throw GetMissingMemberException(missingMember);
				}
			}
		}
	}
}
#pragma warning restore 1591
