/*
 * Holds one syntax-tree node made of five children: a leading keyword, a second keyword, an
 * opening punctuator, a comma-separated sequence of name expressions and a closing punctuator. The
 * public constructors reject null children, and the base compound then reads them through fixed
 * slots 0 to 4. The serializer writes and reads the children in that same order. Copy, Replace and
 * the nested Builder rebuild the node through SfEmit; Copy and Builder only let the
 * name-expression sequence change, and the other four children are carried over.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;

namespace Miberia.SnowFlake.Sql.Ast {
    /// <summary>SnowFlake AST</summary>
    //Node WithTagOption
    // fields
    // RequiredField: With
    // RequiredField: Tag
    // RequiredField: Lpar
    // SequenceField: NameExprList
    // RequiredField: Rpar
    public class SfWithTagOption : SfCompound , ISqlViewSpecification , ISqlDdlOption , ISqlCompound , ISqlCreateSchemaOption , ISqlRoutineCharacteristic , ISqlOrderSensitiveOption , ISqlCreateTableOption , ISqlCreateTableProperty
    {
        /// <summary>
        /// The only child that Copy and the Builder can substitute; the keywords and punctuators
        /// always come from the existing node.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> NameExprList;
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        public readonly SfKeyword Tag;

        public const string NodeName = "WithTagOption";
        /// <summary>
        /// Used only as the Serializer's Key, which identifies this node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639276724022859189L;

        #region Constructor
        /// <summary>
        /// Validation runs inside the chained-constructor argument list because that is the first
        /// code that can execute. MemberValidation either throws or returns true, so `with` is
        /// always passed on unchanged, and the trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithTagOption( Miberia.AnsiSql.AST.SqlKeyword with, SfKeyword tag, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> nameExprList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this( MemberValidation(
				with, tag, lpar, nameExprList, rpar) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), tag, lpar, nameExprList, rpar, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, SfKeyword tag, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> nameExprList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports only the first null member in declaration order; if tag and rpar are both
			// null, the exception names "Tag".
			string paramName =
				with == null ? "With"
				: tag == null ? "Tag"
				: lpar == null ? "Lpar"
				: nameExprList == null ? "NameExprList"
				: rpar == null ? "Rpar"
				: null;

			if(paramName != null)
				throw new ArgumentNullException(paramName, "SfWithTagOption must not contain null members.");

			return true;
		}
		/// <summary>
		/// Performs no null checks and passes 0 to the base with no location. The serializer's
		/// CreateObject calls it directly with values read from the stream; __filler exists only to
		/// give it a distinct signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfWithTagOption( Miberia.AnsiSql.AST.SqlKeyword with, SfKeyword tag, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> nameExprList, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.With=with;
			this.Tag=tag;
			this.Lpar=lpar;
			this.NameExprList=nameExprList;
			this.Rpar=rpar;
		}
		/// <summary>
		/// Same validation trick as the first constructor, but it forwards the caller's location by
		/// reference to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfWithTagOption( Miberia.AnsiSql.AST.SqlKeyword with, SfKeyword tag, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> nameExprList, Miberia.AnsiSql.AST.SqlPunctuator rpar,ref LocationInfo locationInfo)
			: this(
				ref locationInfo, MemberValidation(
				with, tag, lpar, nameExprList, rpar) ? with : default(Miberia.AnsiSql.AST.SqlKeyword), tag, lpar, nameExprList, rpar) { }
		/// <summary>
		/// Passes false as the base's error flag, marking this as a well-formed node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfWithTagOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, SfKeyword tag, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue,Miberia.AnsiSql.AST.SqlComma> nameExprList, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.With=with;
			this.Tag=tag;
			this.Lpar=lpar;
			this.NameExprList=nameExprList;
			this.Rpar=rpar;
		}
		/// <summary>
		/// Sets only the base's location and error flag; every child field stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfWithTagOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Builds an error node from raw text; NodeFactory uses it when it is asked for an error
		/// node from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfWithTagOption(Sequence<PlainAtom> text)
			: base(text) { }
		/// <summary>
		/// Error node from a location: the base receives true as its error flag and the children
		/// are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfWithTagOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected SfWithTagOption(PlainAtom node)
			: base(node) { }
		
		#endregion

		#region Compound implementation

		#region AstType
		[ExcludeFromCodeCoverage]
			protected override Int32 AstType
			{
				get { return SfConstants.WithTagOption; }
			}
		#endregion
		#region Children management
		/// <summary>
		/// The slot order must match the constructor order and the serializer order. Slot 3 hands
		/// filling to the sequence itself instead of placing the sequence as one node.
		/// </summary>
		[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				switch(index)
				{
					case  0: return slot.Fill(With);
					case  1: return slot.Fill(Tag);
					case  2: return slot.Fill(Lpar);
					case  3: return NameExprList.Fill(ref slot);
					case  4: return slot.Fill(Rpar);
					// Any index outside 0 to 4 throws, so SlotCount must stay at 5 while five
					// cases exist.
					default: throw new ArgumentException("Index out of bounds");
				}
			}
		[ExcludeFromCodeCoverage]
			protected override int SlotCount { get { return 5; } }
		#endregion
		#region CopyReplace
		/// <summary>
		/// Created lazily on the first read of Factory, then reused.
		/// </summary>
		static Factory<SfWithTagOption, SfWithTagOption.Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfWithTagOption, SfWithTagOption.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfWithTagOption, SfWithTagOption.Builder>
        {
            protected override SfWithTagOption CreateErrorNode(ref LocationInfo location) { return new SfWithTagOption(ref location); }
            protected override SfWithTagOption CreateErrorNode(Sequence<PlainAtom> text) { return new SfWithTagOption(text); }
            public override SfWithTagOption.Builder CreateBuilder(SfWithTagOption node) { return new SfWithTagOption.Builder(node); }
        }

        /// <summary>
        /// A null nameExprList keeps the current list, so Copy cannot produce a node without one.
        /// The result is registered with TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithTagOption
            Copy
                ( Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue, Miberia.AnsiSql.AST.SqlComma> nameExprList = null
                , ICopyTrackerTokenSource trackerTokenSource = null
                )
        {
            SfWithTagOption _result = SfEmit.Instance
                  .CreateWithTagOption
                      ( With
                      , Tag
                      , Lpar
                      , nameExprList ?? NameExprList
                      , Rpar
                      );
            TrackCopy(_result, trackerTokenSource);
            return _result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply in slot order, and the node is rebuilt through
            // SfEmit rather than mutated.
            return SfEmit.Instance
                  .CreateWithTagOption
                      ( ctx.Apply(With)
                      , ctx.Apply(Tag)
                      , ctx.Apply(Lpar)
                      , ctx.Apply(NameExprList)
                      , ctx.Apply(Rpar)
                      );
        }
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfWithTagOption>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must exactly match the read order in CreateObject; swapping two
			/// writes would cast the wrong value on read.
			/// </summary>
			protected override void WriteChildren(SfWithTagOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Tag);
				ctx.Write(node.Lpar);
				 // The sequence serializes its own contents and is read back with Sequence.Read,
				 // not with ctx.Read.
				 node.NameExprList.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			protected override SfWithTagOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the unvalidated protected constructor, so deserialized nodes get no null
				// check and no location.
				return
					new SfWithTagOption(
						(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
						, (SfKeyword)ctx.Read()
						, (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
						, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlNameExprValue, Miberia.AnsiSql.AST.SqlComma>.Read(ctx)
						, (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
						, 0
					);
			}
		}

        #endregion
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfWithTagOption>
		{
			/// <summary>
			/// Only the name list is taken from the origin; the other children stay reachable
			/// through Origin for BuildImpl.
			/// </summary>
			public Builder(SfWithTagOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					nameExprList = origin.NameExprList;
				}
			}
			public override int TypeId { get { return SfConstants.WithTagOption; } }

			Sequence<SqlNameExprValue, SqlComma> nameExprList;
			SequenceBuilder<SqlNameExprValue, SqlComma> nameExprListBuilder;
			/// <summary>
			/// Created on first access from the current list. Once it exists, its Build result
			/// takes precedence over nameExprList in BuildImpl.
			/// </summary>
			public SequenceBuilder<SqlNameExprValue, SqlComma> NameExprListBuilder => nameExprListBuilder ?? (nameExprListBuilder = CreateSequenceBuilder(nameExprList));
            public Sequence<SqlNameExprValue, SqlComma> NameExprList
            {
                get { return nameExprList; }
                // Clears any pending sequence builder so that earlier builder edits cannot
                // override the newly assigned list.
                set {
                    nameExprList = value; 
                    SetModified(); 
                    nameExprListBuilder = null; 
                }
            }

            protected override SfWithTagOption BuildImpl()
			{
				// With an origin, Copy keeps the origin's keywords and punctuators and passes
				// CopyTrackerToken so the copy is tracked.
				if(Origin != null)
				{
					return
						Origin.Copy( nameExprListBuilder?.Build() ?? nameExprList, CopyTrackerToken);
				}
				// Without an origin, SfEmit receives only the list and Comments; the remaining
				// children are left to that emitter.
				try
				{
					return
						SfEmit.Instance
							.WithTagOption
								( nameExprListBuilder?.Build() ?? nameExprList
	                            , Comments
							);
				}
				catch(ArgumentNullException x)
				{
					// A null member reported by SfEmit is rethrown as the builder's missing-member
					// exception.
					throw GetMissingMemberException(x);
				}
			}
		}
        #endregion
    }
}
