/*
 * Models a sequence reference of the form name, dot, CURRVAL/NEXTVAL keyword as an immutable
 * expression node whose three children are exposed as slots 0 to 2. The internal constructors run
 * MemberValidation, which either returns true or throws on the first null member, and then
 * delegate to protected constructors that only assign fields. Error nodes come from NodeFactory
 * and carry a location or raw text instead of children. Copy, Replace and Builder.BuildImpl all
 * produce new nodes through OraEmit.Instance rather than mutating this one, and Serializer writes
 * and reads the children in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSeqCurrvalNextvalExpr : SqlExpr, IOraAst, ISqlReferencedElement
    {
        #region AST members
        /// <summary>
        /// Slot 0; also returned by GetName, so this name is what the node references as an
        /// ISqlReferencedElement.
        /// </summary>
        public readonly SqlName SequenceName;
        public readonly SqlOperator Dot;
        public readonly OraCurrvalNextValKeyword Keyword;
        #endregion
        #region Constants
        public const string NodeName = "SeqCurrvalNextvalExpr";

        /// <summary>
        /// Copies OraLanguageServices.InitToken once per type; because a static constructor runs
        /// before any instance exists, that value has been read before the first node of this type
        /// is created.
        /// </summary>
        static OraSeqCurrvalNextvalExpr()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        #region Properties
        protected override Precedence Precedence => Precedence.Unary;
        
        public ISqlName GetName() => SequenceName;
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.SeqCurrvalNextvalExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order here must stay in line with SlotCount and with the order Serializer
            // writes children; any index outside 0 to 2 throws ArgumentException.
            return index switch
            {
               0 => slot.Fill(SequenceName),
               1 => slot.Fill(Dot),
               2 => slot.Fill(Keyword),
            _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Constructors
        static readonly Nil InitToken;

        /// <summary>
        /// Validating entry point: MemberValidation runs inside the constructor initializer, so a
        /// null member throws before the base constructor runs; on success the ternary passes
        /// sequenceName through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSeqCurrvalNextvalExpr(SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword)
          : this(MemberValidation(sequenceName, dot, keyword) ? sequenceName : null, dot, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraSeqCurrvalNextvalExpr, Builder> Factory
        {
            // Created lazily on first access and reused by later calls through the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword)
        {
            string errorMessage;
            // Checks run in declaration order, so with only dot and keyword null the exception
            // names Dot, not Keyword.
            if (sequenceName == null)
                errorMessage = nameof(SequenceName);
            else if (dot == null)
                errorMessage = nameof(Dot);
            else if (keyword == null)
                errorMessage = nameof(Keyword);
            else
                return true;

            throw new ArgumentNullException(errorMessage, "OraSeqCurrvalNextvalExpr must not contain null members.");
        }

        /// <summary>
        /// Assigns members without validation; the int parameter only distinguishes this overload
        /// from the validating one with the same first three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSeqCurrvalNextvalExpr(SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword, int __filler)
          : base(0)
        {
            _ = InitToken;

            SequenceName = sequenceName;
            Dot = dot;
            Keyword = keyword;
        }

        /// <summary>
        /// Same validation as the location-free overload, but the node also records the given
        /// source location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSeqCurrvalNextvalExpr(SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(sequenceName, dot, keyword) ? sequenceName : null, dot, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSeqCurrvalNextvalExpr(ref LocationInfo locationInfo, SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword)
          : base(ref locationInfo, false)
        {
            _ = InitToken;

            SequenceName = sequenceName;
            Dot = dot;
            Keyword = keyword;
        }

        /// <summary>
        /// The constructors from here on set no children and leave the three members null; the
        /// location-only and text overloads are the ones NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSeqCurrvalNextvalExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSeqCurrvalNextvalExpr(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSeqCurrvalNextvalExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraSeqCurrvalNextvalExpr(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null argument means keep the current member, so Copy cannot clear a member; Dot is not
        /// a parameter and is always taken from this node. TrackCopy then links the result to its
        /// source through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSeqCurrvalNextvalExpr Copy(
          SqlName sequenceName = null,
          OraCurrvalNextValKeyword keyword = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            OraSeqCurrvalNextvalExpr result = OraEmit.Instance.CreateSeqCurrvalNextvalExpr(
                sequenceName    ?? SequenceName,
                Dot,
                keyword         ?? Keyword
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region ErrorNode generation
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSeqCurrvalNextvalExpr, Builder>
        {
            protected override OraSeqCurrvalNextvalExpr CreateErrorNode(ref LocationInfo location)
            {
                return new OraSeqCurrvalNextvalExpr(ref location);
            }

            protected override OraSeqCurrvalNextvalExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSeqCurrvalNextvalExpr(text);
            }

            public override Builder CreateBuilder(OraSeqCurrvalNextvalExpr node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Structural transformation
        /// <summary>
        /// Rebuilds the node from the context's replacement for each of the three children, keeping
        /// their slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSeqCurrvalNextvalExpr(ctx.Apply(SequenceName), ctx.Apply(Dot), ctx.Apply(Keyword));
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Key identifies this serializer's node type in serialized data; WriteChildren and
        /// CreateObject must use the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSeqCurrvalNextvalExpr>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraSeqCurrvalNextvalExpr node, SerializerContext ctx)
            {
                ctx.Write(node.SequenceName);
                ctx.Write(node.Dot);
                ctx.Write(node.Keyword);
            }

            protected override OraSeqCurrvalNextvalExpr CreateObject(SerializerContext ctx)
            {
                // Reads children in the order written and uses the unvalidated filler constructor,
                // so no MemberValidation check runs on deserialized members.
                return new OraSeqCurrvalNextvalExpr((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (OraCurrvalNextValKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723780094229L;
        #endregion

        #region Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
        #endregion

        #region Builder
        /// <summary>
        /// Mutable counterpart used to edit or create the node: with an origin, building copies it
        /// with the edited values; without one, a fresh node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSeqCurrvalNextvalExpr>
        {
            /// <summary>
            /// Member wrapper can hold either a finished name or a nested builder, resolved by
            /// GetValue at build time; keyword is a plain field with no nested-builder support.
            /// </summary>
            Member<SqlName> sequenceName;
            OraCurrvalNextValKeyword keyword;

            public Builder(OraSeqCurrvalNextvalExpr origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.sequenceName.Value = origin.SequenceName;
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId => OraConstants.SeqCurrvalNextvalExpr;
            public SqlName SequenceName
            {
                get => this.sequenceName.Value;
                set
                {
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "SequenceName value can't be null.");
                    this.sequenceName.SetValue(value, this);
                }
            }
            public TBuilder GetSequenceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
              where TNode : SqlName
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.sequenceName);
            }
            public void SetSequenceNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                this.sequenceName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetSequenceNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.sequenceName);
            }
            public OraCurrvalNextValKeyword Keyword
            {
                get => this.keyword;
                set
                {
                    // Null is rejected only for builders without an origin; with an origin a null
                    // keyword reaches Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Only the name, keyword and collected Comments are passed; an ArgumentNullException
            /// from the emitter is rewrapped through GetMissingMemberException so the caller sees
            /// which member was not set.
            /// </summary>
            protected override OraSeqCurrvalNextvalExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.sequenceName.GetValue(), keyword, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.SeqCurrvalNextvalExpr(this.sequenceName.GetValue(), keyword, Comments);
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
