/*
 * Defines a node with five required children in a fixed order: a Using keyword, a Phase keyword, a
 * left punctuator, a quoted-string literal and a right punctuator. The internal constructors
 * reject any null child, then chain to protected constructors that store the fields. GetSlot and
 * the serializer both follow the field order. Copy and the Builder let only QuotedString change,
 * while Replace can rewrite all five children; each result is a new node created through
 * TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
#region Node definition
/// <summary>
/// Represents a Using-Phase.
/// </summary>
    public class TdUsingPhase
        : TdCompound
        {
    #region Class members
        /// <summary>
        /// The five readonly fields fill slots 0 to 4 in the order they are declared.
        /// </summary>
        public readonly SqlKeyword Using;
        public readonly TdKeyword Phase;
        public readonly SqlPunctuator Lpar;
        public readonly SqlLiteral QuotedString;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// "UsingPhase"
        /// </summary>
        public new const string NodeName = "UsingPhase";
        /// <summary>
        /// The constant the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723623649363L;
        #endregion
        #region Validations
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
        {
            // Checks run in field order, and the first null found gives the name in the exception;
            // for example, if lpar and rpar are both null, the name is "Lpar".
            string missingMember = null == @using ? "Using" // 0 
                : null == phase ? "Phase" // 1 
                : null == lpar ? "Lpar" // 2 
                : null == quotedString ? "QuotedString" // 3 
                : null == rpar ? "Rpar" // 4 
                : null;
            if (null != missingMember)
            {
                throw new ArgumentNullException(
                    missingMember, "TdUsingPhase must not contain null members.");
            }
            return true;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Validates all five children, then chains to the filler constructor, which calls base(0)
        /// and stores them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingPhase(
            SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
            : this(
                MemberValidation(@using, phase, lpar, quotedString, rpar) ? @using : null,
                phase,
                lpar,
                quotedString,
                rpar,
                0)
        {
        }
        
        /// <summary>
        /// Skips MemberValidation; the serializer's CreateObject uses it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingPhase(
            SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.Phase = phase;
            this.Lpar = lpar;
            this.QuotedString = quotedString;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validates like the overload above, but also records locationInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingPhase(
            SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, ref LocationInfo locationInfo)
                : this(
                ref locationInfo,
                MemberValidation(@using, phase, lpar, quotedString, rpar) ? @using : null,
                phase,
                lpar,
                quotedString,
                rpar)
        {
        }

        /// <summary>
        /// Stores the children and passes isError as false, so this builds a normal node, not an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingPhase(
            ref LocationInfo locationInfo, SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Using = @using;
            this.Phase = phase;
            this.Lpar = lpar;
            this.QuotedString = quotedString;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Error constructor; all five fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingPhase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        #region Text construction
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text); all five fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUsingPhase(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(ref location); isError is always passed to the base
        /// as true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUsingPhase(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingPhase(PlainAtom node) : base(node)
        {
        }
        #endregion
        #region IAst implementation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.UsingPhase;
            }
        }
        #endregion
        #region Child handling
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Any index outside 0 to 4 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(Phase);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(QuotedString);
                case 4: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the number of cases in GetSlot.
                return 5;
            }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdUsingPhase, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUsingPhase, Builder>
        {
            protected override TdUsingPhase CreateErrorNode(ref LocationInfo location)
            {
                return new TdUsingPhase(ref location);
            }

            protected override TdUsingPhase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUsingPhase(text);
            }
        
            public override Builder CreateBuilder(TdUsingPhase node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy
        /// <summary>
        /// Only QuotedString can be replaced, and null keeps the current literal; the other four
        /// children are always reused from this node. TrackCopy then links the copy to the optional
        /// tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUsingPhase Copy(
            SqlLiteral quotedString = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdUsingPhase copy = TdEmit.Instance.CreateUsingPhase(
                this.Using, this.Phase, this.Lpar, quotedString ?? this.QuotedString, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this runs ctx over all five children, so any of them may be replaced in the
        /// result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUsingPhase(
                ctx.Apply<SqlKeyword>(this.Using),
                ctx.Apply<TdKeyword>(this.Phase),
                ctx.Apply<SqlPunctuator>(this.Lpar),
                ctx.Apply<SqlLiteral>(this.QuotedString),
                ctx.Apply<SqlPunctuator>(this.Rpar));
        }
        #endregion
        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdUsingPhase>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in field order; CreateObject reads them back in this same order.
            /// </summary>
            protected override void WriteChildren(
                TdUsingPhase node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Phase);
                ctx.Write(node.Lpar);
                ctx.Write(node.QuotedString);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Uses the filler constructor, so the children read back are stored without
            /// MemberValidation.
            /// </summary>
            protected override TdUsingPhase CreateObject(SerializerContext ctx)
            {
                return new TdUsingPhase(
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        #region CopyBuilder
        /// <summary>
        /// Tracks only QuotedString, as a plain field with no nested builder; every other child
        /// comes from Origin or from TdEmit.Instance.UsingPhase.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUsingPhase>
        {
            private SqlLiteral quotedString;

            /// <summary>
            /// With no origin, quotedString stays null until the QuotedString setter is called.
            /// </summary>
            public Builder(TdUsingPhase origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    this.quotedString = origin.QuotedString;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.UsingPhase;
                }
            }
    
            #region Members
            public SqlLiteral QuotedString
            {
                get
                {
                    return quotedString;
                }
                set
                {
                    // Null is rejected only when there is no Origin. With an Origin, null is
                    // allowed: Copy then falls back through ?? to the original literal, so setting
                    // null restores the original value.
                    if (null == Origin && null == value)
                    {
                        throw new ArgumentNullException("value", "QuotedString value can't be null.");
                    }
                    this.quotedString = value;
                    // Marks the builder as modified after every assignment, even when the same
                    // value is set again.
                    this.SetModified();
                }
            }
            #endregion

            #region  Build
            protected override TdUsingPhase BuildImpl()
            {
                if (null != Origin)
                {
                    // Passes quotedString, which may be null, to Copy, and Copy keeps Origin's
                    // literal in that case.
                    return Origin.Copy(
                        quotedString, CopyTrackerToken
                    );
                }
                try
                {
                    // Without an Origin, TdEmit.Instance.UsingPhase receives only the literal and
                    // Comments; an ArgumentNullException it throws is turned into the exception
                    // that GetMissingMemberException returns.
                    return TdEmit.Instance.UsingPhase(
                        quotedString,
                        this.Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
