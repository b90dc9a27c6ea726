/*
 * Represents the DB2 security-label data type as an immutable syntax-tree node, written as an
 * optional SYSPROC qualifier with its dot, then the required DB2SECURITYLABEL keyword. Generic
 * tree code reaches its three children by slot index. The internal constructors null-check the
 * keyword before delegating to protected constructors that only store fields. The serializer and
 * the error paths call those protected constructors directly. Copy and Replace build new nodes
 * through Db2Emit, and the nested Builder keeps the two optional parts as nullable flags that
 * BuildImpl turns back into a node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.DB2.Sql.Ast
{	/// <summary>SysType ::= [SYSPROC.]<i>DB2SECURITYLABEL</i> </summary>
	public class Db2SecurityLabelType : Miberia.AnsiSql.AST.SqlDataType
	{
		public readonly Option<Db2Keyword> SYSPROC;
		public readonly Option<Miberia.AnsiSql.AST.SqlOperator> Dot;
		/// <summary>
		/// This is the only required child; MemberValidation rejects null for it in both internal
		/// constructors.
		/// </summary>
		public readonly Db2Keyword DB2SECURITYLABEL;
		public const string NodeName = "SecurityLabelType";
		/// <summary>
		/// The static constructor copies this from Db2LanguageServices.InitToken, and every
		/// instance constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// This returns true or throws ArgumentNullException and never returns false. Callers use
		/// it as the condition of a ternary so the check runs before constructor chaining, and the
		/// default branch of those ternaries is never taken.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword dB2SECURITYLABEL)
		{
			
			if (dB2SECURITYLABEL is null) {
				throw new System.ArgumentNullException(nameof(DB2SECURITYLABEL), "Db2SecurityLabelType must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The trailing 0 only selects the protected overload that calls base(0) with no source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2SecurityLabelType(Option<Db2Keyword> sYSPROC, Option<Miberia.AnsiSql.AST.SqlOperator> dot, Db2Keyword dB2SECURITYLABEL) : this(MemberValidation(dB2SECURITYLABEL) ? sYSPROC : default, dot, dB2SECURITYLABEL, 0) { }

		/// <summary>
		/// This runs the same null check, then records the given location and marks the node as not
		/// an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2SecurityLabelType(Option<Db2Keyword> sYSPROC, Option<Miberia.AnsiSql.AST.SqlOperator> dot, Db2Keyword dB2SECURITYLABEL, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dB2SECURITYLABEL) ? sYSPROC : default, dot, dB2SECURITYLABEL) { }

		/// <summary>
		/// This stores the members without validation, and the serializer uses it, so a null
		/// keyword read from a stream is not rejected here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2SecurityLabelType(Option<Db2Keyword> sYSPROC, Option<Miberia.AnsiSql.AST.SqlOperator> dot, Db2Keyword dB2SECURITYLABEL, int __filler) : base(0)
		{
			_ = InitToken;
			SYSPROC = sYSPROC;
			Dot = dot;
			DB2SECURITYLABEL = dB2SECURITYLABEL;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2SecurityLabelType(ref LocationInfo locationInfo, Option<Db2Keyword> sYSPROC, Option<Miberia.AnsiSql.AST.SqlOperator> dot, Db2Keyword dB2SECURITYLABEL) : base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			SYSPROC = sYSPROC;
			Dot = dot;
			DB2SECURITYLABEL = dB2SECURITYLABEL;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2SecurityLabelType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { _ = InitToken; }

		/// <summary>
		/// This builds an error node from raw text atoms, and all three member fields keep their
		/// default values.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2SecurityLabelType(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}
		/// <summary>
		/// This builds an error node for a location only, with isError set to true and no members
		/// assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2SecurityLabelType(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2SecurityLabelType(PlainAtom node) : base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.SecurityLabelType;

		/// <summary>
		/// Indexes 0, 1 and 2 map to SYSPROC, Dot and DB2SECURITYLABEL in source order, and any
		/// other index throws ArgumentException. SlotCount must stay equal to the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return SYSPROC.Fill(ref slot);
				case 1: return Dot.Fill(ref slot);
				case 2: return slot.Fill(DB2SECURITYLABEL);
				default: throw new ArgumentException("Index out of bounds");
			}
		} 

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Both CreateErrorNode overloads go to the error constructors, so nodes made here have no
		/// members set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory 
			: Factory<Db2SecurityLabelType, Builder>
		{
			protected override Db2SecurityLabelType CreateErrorNode(ref LocationInfo location)
			{
				return new Db2SecurityLabelType(ref location);
			}
			protected override Db2SecurityLabelType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2SecurityLabelType(text);
			}
			public override Builder CreateBuilder(Db2SecurityLabelType node) => new Builder(node);
		}

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2SecurityLabelType, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740286010L;
		
		/// <summary>
		/// This class is exported through MEF as an ISerializerDelegate and reports uniqueKey as
		/// its Key. WriteChildren and CreateObject must handle the members in the same order:
		/// SYSPROC, Dot, then the keyword.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2SecurityLabelType>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(Db2SecurityLabelType node, SerializerContext ctx)
			{
				node.SYSPROC.Serialize(ctx);
				node.Dot.Serialize(ctx);
				ctx.Write(node.DB2SECURITYLABEL);
			}

			protected override Db2SecurityLabelType CreateObject(SerializerContext ctx)
                		{
                			return new Db2SecurityLabelType(Option<Db2Keyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlOperator>.Read(ctx), (Db2Keyword)ctx.Read(), 0);
                		}

		}
		/// <summary>
		/// The type is reported as user-defined rather than as a built-in SQL type.
		/// </summary>
		public override Miberia.AnsiSql.AST.SqlType Value => Miberia.AnsiSql.AST.SqlType.UserDefined;

		/// <summary>
		/// This returns the same fixed name for every format, whether or not the SYSPROC prefix is
		/// present.
		/// </summary>
		public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
		{
			return "DB2SECURITYLABEL";
		}
		/// <summary>
		/// Each bool? sets one optional part: null keeps this node's value, true inserts
		/// Keyword.SYSPROC or Operator.Dot, and false empties it. For example, Copy(dot: true) on a
		/// node with no qualifier leaves SYSPROC empty but adds a Dot. DB2SECURITYLABEL is reused
		/// unchanged, and the new node is registered through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2SecurityLabelType Copy(bool? sYSPROC = default(bool?), bool? dot = default(bool?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var copy = Db2Emit.Instance.CreateSecurityLabelType(sYSPROC != null ? (sYSPROC.Value ? Keyword.SYSPROC : (Option<Db2Keyword>)Option.Empty) : SYSPROC, dot != null ? (dot.Value ? Miberia.AnsiSql.AST.Operator.Dot : (Option<Miberia.AnsiSql.AST.SqlOperator>)Option.Empty) : Dot, DB2SECURITYLABEL);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// The replacer is applied to each child in slot order, and the node is rebuilt through the
		/// same Db2Emit factory that Copy uses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSecurityLabelType(ctx.Apply(SYSPROC), ctx.Apply(Dot), ctx.Apply(DB2SECURITYLABEL));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Reading Db2LanguageServices.InitToken here runs that type's static initialization before
		/// any node of this type is constructed.
		/// </summary>
		static Db2SecurityLabelType()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Provides a mutable representation of Db2SecurityLabelType Nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SecurityLabelType>
		{
			private bool? sYSPROC;
			private bool? dot;
			/// <summary>
			/// A flag is set to true only when the origin has that part. An absent part stays null
			/// rather than false, and Copy reads null as keeping the origin's empty value.
			/// </summary>
			public Builder(Db2SecurityLabelType origin = null) : base(origin)
			{
				if (origin is object) {
					if (origin.SYSPROC.HasValue) {
						sYSPROC = origin.SYSPROC.HasValue;
					}
					if (origin.Dot.HasValue) {
						dot = origin.Dot.HasValue;
					}
				}
			}

			public override int TypeId => Db2Constants.SecurityLabelType;
			public bool? SYSPROC
			{
				get { return sYSPROC; }
				set { sYSPROC = value;SetModified(); }
			}
			public bool? Dot
			{
				get { return dot; }
				set { dot = value;SetModified(); }
			}
			/// <summary>
			/// With an origin, the flags are applied by copying it. Without one, a fresh node is
			/// emitted carrying the builder's comments, and an ArgumentNullException from Db2Emit
			/// is rethrown as a missing-member error.
			/// </summary>
			protected override Db2SecurityLabelType BuildImpl()
			{
				if (Origin is object) return Origin.Copy(sYSPROC: sYSPROC, dot: dot, trackerTokenSource: CopyTrackerToken);
				
				try {
					return Db2Emit.Instance.SecurityLabelType(sYSPROC: sYSPROC, dot: dot, comments: Comments);
				} catch (System.ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
