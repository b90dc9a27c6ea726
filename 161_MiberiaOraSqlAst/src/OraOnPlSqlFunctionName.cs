/*
 * Represents a parenthesised ON clause naming a PL/SQL function as an immutable syntax-tree node
 * of four members: left parenthesis, ON keyword, function name and right parenthesis. The internal
 * constructors reject any null member before fields are set, while the serializer recreates nodes
 * through an unvalidated protected constructor. GetSlot, WriteChildren, CreateObject and Replace
 * use the same member order. The Builder exposes only the function name. Editing an existing node
 * goes through Copy, which keeps the original punctuators and keyword, and a new node is requested
 * from OraEmit with just the name and comments.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOnPlSqlFunctionName:OraCompound
    {
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword On;
        public readonly SqlName PlSqlFunctionName;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "OnPlSqlFunctionName";
        /// <summary>
        /// Validation runs as the constructor-chain argument, so a null member throws before any
        /// field is assigned; when MemberValidation returns, it returns true, so lpar always passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPlSqlFunctionName(SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar)
            : this(MemberValidation(lpar, on, plSqlFunctionName, rpar) ? lpar : default, on, plSqlFunctionName, rpar, 0)
        {
        }

        /// <summary>
        /// Checks lpar, on, plSqlFunctionName and rpar in that order and reports only the first
        /// null: with on and rpar both null, the exception names On.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar) 
        {
            var parameter =
                lpar is null ? nameof(Lpar) :
                on is null ? nameof(On) :
                plSqlFunctionName is null ? nameof(PlSqlFunctionName) :
                rpar is null ? nameof(Rpar) :
                null;

            if (parameter is not null) {
                throw new System.ArgumentNullException(parameter, $"{nameof(OraOnPlSqlFunctionName)} must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// The int parameter only separates this unvalidated constructor from the validating one
        /// with the same four members; the serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnPlSqlFunctionName(SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar, int __filler) :base(0)
        {
            this.Lpar = lpar;
            this.On = on;
            this.PlSqlFunctionName = plSqlFunctionName;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates, then forwards to the protected constructor that takes locationInfo first and
        /// passes isError as false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPlSqlFunctionName(SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar, ref LocationInfo locationInfo) :this(ref locationInfo, MemberValidation(lpar, on, plSqlFunctionName, rpar) ? lpar : default, on, plSqlFunctionName, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPlSqlFunctionName(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar) :base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.On = on;
            this.PlSqlFunctionName = plSqlFunctionName;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPlSqlFunctionName(ref LocationInfo locationInfo, bool isError) :base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnPlSqlFunctionName(Sequence<PlainAtom> text) :base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError as true, and NodeFactory.CreateErrorNode uses
        /// it along with the text-based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnPlSqlFunctionName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnPlSqlFunctionName(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.OnPlSqlFunctionName;
            }
        }

        /// <summary>
        /// Indices 0 to 3 map to Lpar, On, PlSqlFunctionName and Rpar; any other index, for example
        /// 4, throws, so SlotCount must stay 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.On);
                case 2: return slot.Fill(this.PlSqlFunctionName);
                case 3: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Set on the first access of Factory and reused afterwards.
        /// </summary>
        static Factory<OraOnPlSqlFunctionName, OraOnPlSqlFunctionName.Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraOnPlSqlFunctionName, OraOnPlSqlFunctionName.Builder> Factory { get {return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraOnPlSqlFunctionName, OraOnPlSqlFunctionName.Builder>
        {
            protected override OraOnPlSqlFunctionName CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnPlSqlFunctionName(ref location);
            }

            protected override OraOnPlSqlFunctionName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnPlSqlFunctionName(text);
            }

            public override OraOnPlSqlFunctionName.Builder CreateBuilder(OraOnPlSqlFunctionName node)
            {
                return new OraOnPlSqlFunctionName.Builder(node);
            }
        }
        const long uniqueKey = 639276723779924792L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnPlSqlFunctionName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order must match CreateObject, which reads the values back by position and
            /// casts each one to the expected member type.
            /// </summary>
            protected override void WriteChildren(OraOnPlSqlFunctionName node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlName>(node.PlSqlFunctionName);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members are not null-checked here.
            /// </summary>
            protected override OraOnPlSqlFunctionName CreateObject(SerializerContext ctx)
            {
                return new OraOnPlSqlFunctionName((SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #region builder
        /// <summary>
        /// Only the function name is editable; Lpar, On and Rpar come from the origin node on copy,
        /// or are left to OraEmit when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnPlSqlFunctionName>
        {
            Member<SqlName> plSqlFunctionName;

            public Builder(OraOnPlSqlFunctionName origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.plSqlFunctionName.Value = origin.PlSqlFunctionName;
                }
            }

            public override int TypeId { get { return OraConstants.OnPlSqlFunctionName; } }

            /// <summary>
            /// Null is rejected at assignment, so a null name cannot be stored through this setter.
            /// </summary>
            public SqlName PlSqlFunctionName { get { return this.plSqlFunctionName.Value; } set { this.plSqlFunctionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(PlSqlFunctionName)} value can't be null."), this); } }

            public TBuilder GetPlSqlFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.plSqlFunctionName);
            }

            public void SetPlSqlFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.plSqlFunctionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetPlSqlFunctionNameSlot() {
                return CreateMemberProxy(this, static builder => ref builder.plSqlFunctionName);
            }

            /// <summary>
            /// With an origin, Copy rebuilds the node around the new name and keeps the origin's
            /// parentheses and keyword, and the builder's copy tracker token is passed along.
            /// </summary>
            protected override OraOnPlSqlFunctionName BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.plSqlFunctionName.GetValue(), this.CopyTrackerToken);
                }

                // Without an origin, only the name and Comments go to OraEmit; an
                // ArgumentNullException for a missing member is turned into the builder's
                // missing-member exception.
                try {
                    return OraEmit.Instance.OnPlSqlFunctionName(this.plSqlFunctionName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException missingMemberException) {
                    throw this.GetMissingMemberException(missingMemberException);
                }
            }
        }
        #endregion
        /// <summary>
        /// A null plSqlFunctionName keeps the current name, so the name cannot be cleared through
        /// Copy; Lpar, On and Rpar always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPlSqlFunctionName Copy(SqlName plSqlFunctionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateOnPlSqlFunctionName(this.Lpar, this.On, plSqlFunctionName ?? this.PlSqlFunctionName, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to all four members in slot order and builds a new node from the
            // results.
            return OraEmit.Instance.CreateOnPlSqlFunctionName(ctx.Apply(this.Lpar), ctx.Apply(this.On), ctx.Apply(this.PlSqlFunctionName), ctx.Apply(this.Rpar));
        }
    }
}
