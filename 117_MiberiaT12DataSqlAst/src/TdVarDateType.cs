/*
 * Defines an immutable syntax-tree node for a VARDATE data type declaration. The node holds a
 * keyword, a length, and two format clauses, each a keyword plus a parenthesized literal, and
 * always reports its SQL type as Datetime. The internal constructors reject any null member, while
 * the error-node constructors and the deserializer skip that check. The six children are exposed
 * in one fixed order by GetSlot, are written and read in that same order by Serializer, and are
 * rebuilt through TdEmit by Copy and Replace. Builder lets callers change only the length and the
 * two format literals, and it produces a new node either by copying an origin or by emitting a
 * fresh one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdVarDateType : SqlDataType
    {
#region AST members

		/// <summary>
		/// Keyword whose kind supplies the text returned by GetName; Copy and Builder always carry
		/// it over unchanged, and only Replace can substitute it.
		/// </summary>
		public readonly TdKeyword Vardate;

		/// <summary>
		/// Represents the  "length" of the data type
		/// </summary>
		public readonly SqlDataTypeSize Length;

		/// <summary>
		/// Represents the 'FORMAT' Keyword
		/// </summary>
	    public new readonly TdKeyword FormatIn;

	    /// <summary>
	    /// Represents the parenthesized literal in the FormatIn clause.
	    /// </summary>
	    public readonly TdParenthesizedLiteral FormatInValue;

		/// <summary>
		/// Represents the 'FORMAT' Keyword
		/// </summary>
		public readonly TdKeyword FormatOut;

	    /// <summary>
	    /// Represents the parenthesized literal in the FormatOut clause.
	    /// </summary>
	    public readonly TdParenthesizedLiteral FormatOutValue;

	    /// <summary>
	    /// Fixed to Datetime whatever the length or format clauses hold.
	    /// </summary>
	    public override SqlType Value
	        => SqlType.Datetime;

        public const string NodeName = "VarDateType";

        /// <summary>
        /// Filled once by the static constructor; every instance constructor reads it and discards
        /// the value.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading a static field of TdLanguageServices here makes the runtime initialize that type
        /// before any TdVarDateType is created.
        /// </summary>
        static TdVarDateType()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// The format argument is ignored. On error nodes Vardate is left null, so this call would
        /// fail there.
        /// </summary>
        public override string GetName(NameFormat format)
        {
	        return KeywordExt.ToText(Vardate.Kind);
        }

        /// <summary>
        /// Yields exactly one element, the empty string.
        /// </summary>
        public override IEnumerable<string> Names
        {
	        get
	        {
		        yield return string.Empty;
	        }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// MemberValidation either returns true, which passes vardate through unchanged, or throws.
        /// So the ternary only forces the null check to run before chaining to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdVarDateType(TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue)
            : this(MemberValidation(vardate, length, formatIn , formatInValue , formatOut, formatOutValue) ? vardate : null, length , formatIn ,formatInValue,  formatOut, formatOutValue, 0)
        { }
        
	    [ExcludeFromCodeCoverage]
	    private static bool MemberValidation(TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue)
	    {
		    // Checks members in parameter order and reports only the first null one. For example,
		    // with vardate set but length and formatIn both null, the exception names "Length".
		    var name = vardate == null ? "Vardate" : length == null ? "Length" : formatIn == null ? "FormatIn" : formatInValue == null ? "FormatInValue" : formatOut == null ? "FormatOut" : formatOutValue == null ? "FormatOutValue" : null;
		    if (name != null)
			    throw new ArgumentNullException(name, "TdVarDateType must not contain null members.");
		    return true;
	    }

	    /// <summary>
	    /// The unused __filler argument only separates this unvalidated overload from the internal
	    /// one with the same six members. Serializer.CreateObject calls it directly, so
	    /// deserialized nodes are not null-checked.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected TdVarDateType(TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue, int __filler)
            : base(0)
        {
            _ = InitToken;
            Vardate = vardate;
            Length = length;
            FormatIn = formatIn;
            FormatInValue = formatInValue;
            FormatOut = formatOut;
            FormatOutValue = formatOutValue;
        }        
        
        /// <summary>
        /// Runs the same validation as the filler path but keeps the source location. The protected
        /// overload it chains to takes the location first, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdVarDateType(TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(vardate, length, formatIn , formatInValue , formatOut, formatOutValue)? vardate : null, length , formatIn ,formatInValue, formatOut, formatOutValue)
        {}

        
	    /// <summary>
	    /// Passes isError as false, so this builds a well-formed node at locationInfo.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected TdVarDateType(ref LocationInfo locationInfo, TdKeyword vardate, SqlDataTypeSize length, TdKeyword formatIn, TdParenthesizedLiteral formatInValue, TdKeyword formatOut, TdParenthesizedLiteral formatOutValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Vardate = vardate;
            Length = length;
            FormatIn = formatIn;
            FormatInValue = formatInValue;
            FormatOut = formatOut;
            FormatOutValue = formatOutValue;
        }
		

	    /// <summary>
	    /// Lets derived types choose the error flag; all six members stay null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected TdVarDateType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVarDateType(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag and sets no members; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdVarDateType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom; all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdVarDateType(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        #region Compound overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.VarDateType; } }

	    /// <summary>
	    /// Indexes 0 to 5 follow the constructor parameter order, which is also the order of
	    /// WriteChildren and CreateObject. Any other index throws ArgumentException, so SlotCount
	    /// must stay equal to the number of cases.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int GetSlot(int index, ref Slot slot)
	    {
		    switch (index)
		    {
			    case 0: return slot.Fill(Vardate);
			    case 1: return slot.Fill(Length);
			    case 2: return slot.Fill(FormatIn);
			    case 3: return slot.Fill(FormatInValue);
			    case 4: return slot.Fill(FormatOut);
			    case 5: return slot.Fill(FormatOutValue);
			    default: throw new ArgumentException("Index out of bounds");
		    }
	    }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        #endregion
        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdVarDateType, Builder>
        {
            protected override TdVarDateType CreateErrorNode(ref LocationInfo location)
            {
                return new TdVarDateType(ref location);
            }

            protected override TdVarDateType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdVarDateType(text);
            }

            public override Builder CreateBuilder(TdVarDateType node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdVarDateType, Builder> Factory
        {
            // Created on first access and cached in factory for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps this node's current value, so Copy cannot clear a member, and
        /// Vardate, FormatIn and FormatOut are always carried over. The new node is registered
        /// through TrackCopy with trackerTokenSource before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdVarDateType Copy(SqlDataTypeSize length = null, TdParenthesizedLiteral formatInValue = null,  TdParenthesizedLiteral formatOutValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateVarDateType(Vardate, length ?? Length, FormatIn, formatInValue ?? FormatInValue, FormatOut, formatOutValue ?? FormatOutValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
	        // Unlike Copy, this passes every child through ctx.Apply, keywords included, so a
	        // replacer can substitute any of the six.
	        return TdEmit.Instance.CreateVarDateType(
		        ctx.Apply(Vardate),
		        ctx.Apply(Length), 
		        ctx.Apply(FormatIn),
		        ctx.Apply(FormatInValue),
		        ctx.Apply(FormatOut), 
		        ctx.Apply(FormatOutValue)
                );
        }

        #endregion

        #region Serialization stuff

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdVarDateType>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here fixes the read order in CreateObject. Reordering one without
            /// the other would cast the wrong child.
            /// </summary>
            protected override void WriteChildren(TdVarDateType node, SerializerContext ctx)
            {
                ctx.Write(node.Vardate);
                ctx.Write(node.Length);
                ctx.Write(node.FormatIn);
                ctx.Write(node.FormatInValue);
                ctx.Write(node.FormatOut);
                ctx.Write(node.FormatOutValue);
            }

            protected override TdVarDateType CreateObject(SerializerContext ctx)
            {
                var vardate = (TdKeyword)ctx.Read();
                var length = (SqlDataTypeSize)ctx.Read();
                var formatIn = (TdKeyword)ctx.Read();
                var formatInValue = (TdParenthesizedLiteral)ctx.Read();
                var formatOut = (TdKeyword)ctx.Read();
                var formatOutValue = (TdParenthesizedLiteral) ctx.Read();
                // Builds through the filler constructor, so the values read are not checked for
                // null.
                return new TdVarDateType(vardate, length, formatIn, formatInValue , formatOut, formatOutValue, 0);
            }
        }

        /// <summary>
        /// Reported as Serializer.Key; changing it changes the key under which this node type is
        /// serialized.
        /// </summary>
        private const long uniqueKey = 639276723624393228L;

        #endregion

        #region Builder Class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdVarDateType>
        {
            /// <summary>
            /// Copies only the three editable members from origin. The keywords come from Origin
            /// later, when BuildImpl calls Copy.
            /// </summary>
            public Builder(TdVarDateType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    length.Value = origin.Length;
                    formatInValue.Value = origin.FormatInValue;
                    formatOutValue.Value = origin.FormatOutValue;
                }
            }

            public override int TypeId { get { return TdConstants.VarDateType; } }

            private Member<SqlDataTypeSize> length;
            public SqlDataTypeSize Length
            {
                get { return length.Value; }
                // Null is rejected, so the only way to leave length unset is never to assign it.
                set { length.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Length value can't be null."), this); }
            }

            /// <summary>
            /// Hands out a child builder for length through the base GetBuilder. BuildImpl prefers
            /// that builder's output over the stored Length value.
            /// </summary>
            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref length);
            }

            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                length.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetLengthSlot()
            {
                return CreateMemberProxy(this, x => ref x.length);
            }
            private Member<TdParenthesizedLiteral> formatInValue;
            public TdParenthesizedLiteral FormatInValue
            {
            	get { return formatInValue.Value; }
            	set { formatInValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FormatInValue value can't be null."), this); }
            }
            
            /// <summary>
            /// Also hands out a child builder. BuildImpl reads this member through
            /// formatInValue.GetValue(), whereas length is read through Builder?.Build().
            /// </summary>
            public TBuilder GetFormatInValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdParenthesizedLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
            	return ((IBaseBuilder)this).GetBuilder(factory, ref formatInValue);
            }
            
            public void SetFormatInValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdParenthesizedLiteral
            {
            	formatInValue.SetBuilder(builder, this);
            }

            public MemberProxy<TdParenthesizedLiteral> GetFormatInValueSlot()
            {
            	return CreateMemberProxy(this, x => ref x.formatInValue);
            }
            private Member<TdParenthesizedLiteral> formatOutValue;
            public TdParenthesizedLiteral FormatOutValue
            {
            	get { return formatOutValue.Value; }
            	set { formatOutValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FormatOutValue value can't be null."), this); }
            }
            
            /// <summary>
            /// Mirrors GetFormatInValueBuilder for the output format literal.
            /// </summary>
            public TBuilder GetFormatOutValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdParenthesizedLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
            	return ((IBaseBuilder)this).GetBuilder(factory, ref formatOutValue);
            }
            
            public void SetFormatOutValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdParenthesizedLiteral
            {
            	formatOutValue.SetBuilder(builder, this);
            }

            public MemberProxy<TdParenthesizedLiteral> GetFormatOutValueSlot()
            {
            	return CreateMemberProxy(this, x => ref x.formatOutValue);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's value for any member still null. Without
            /// one, TdEmit.VarDateType builds the node from the current values and Comments. An
            /// ArgumentNullException raised there for a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdVarDateType BuildImpl()
            {
                if (Origin != null)
                {
                    // For length a pending child builder wins: if GetLengthBuilder was called, its
                    // Build result is used even when Length was also assigned.
                    return Origin.Copy((length.Builder?.Build() ?? length.Value), formatInValue.GetValue(), formatOutValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.VarDateType(formatInValue.GetValue(), formatOutValue.GetValue(), (length.Builder?.Build() ?? length.Value), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
