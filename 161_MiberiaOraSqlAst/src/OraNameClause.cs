/*
 * Holds a keyword token and a name as an immutable syntax-tree node. It has a null check on its
 * normal constructors, two indexed child slots, a serializer, a cached factory and a mutable
 * builder. Nodes are rebuilt rather than changed: Copy and Replace pass the current or rewritten
 * children to OraEmit. The builder carries only the name. When it starts from an existing node,
 * Build copies that node and keeps its keyword; otherwise OraEmit.NameClause receives only the
 * name and the builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraNameClause : OraCompound
    {
        /// <summary>
        /// Keyword child in slot 0. The Builder has no member for it, so a node rebuilt from an
        /// origin keeps the origin's keyword through Copy.
        /// </summary>
        public readonly SqlKeyword Name;
        /// <summary>
        /// Name child in slot 1, and the only child that Copy and the Builder can change.
        /// </summary>
        public readonly SqlName NameValue;

        public const string NodeName = "NameClause";

        /// <summary>
        /// Returned by the Serializer as its Key, which identifies this node type among the
        /// exported serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723780221736L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// any base constructor executes. The conditional always yields name, because validation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameClause(SqlKeyword name, SqlName nameValue)
            :
            this(MemberValidation(name, nameValue) ? name : null, nameValue, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, and checks Name before
        /// NameValue, so if both are null it reports Name. It returns true only so it can sit
        /// inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword name, SqlName nameValue)
        {
            var test = 
                name is null ? nameof(Name) :
                nameValue is null ? nameof(NameValue) :
                null ;
            if (test != null)
            {
                throw new ArgumentNullException(test, "OraNameClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor, used after validation and by the Serializer; the unused int only
        /// separates its signature from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameClause(SqlKeyword name, SqlName nameValue, int __filler)
            : base(0)
        {
            Name = name;
            NameValue = nameValue;
        }

        /// <summary>
        /// Runs the same validation, then records the source location through the protected
        /// location constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameClause(SqlKeyword name, SqlName nameValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, nameValue) ? name : null, nameValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNameClause(ref LocationInfo locationInfo, SqlKeyword name, SqlName nameValue)
            : base(ref locationInfo, false)
        {
            Name = name;
            NameValue = nameValue;
        }
    
        /// <summary>
        /// This constructor and the error-node constructors below leave Name and NameValue null, so
        /// code reading such a node cannot assume the children exist.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraNameClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
        /// <summary>
        /// Marks the node as an error at the given location; NodeFactory.CreateErrorNode builds
        /// error nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraNameClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNameClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.NameClause;

        /// <summary>
        /// Exposes children by position: 0 is Name, 1 is NameValue, and any other index throws. It
        /// must agree with SlotCount and with the Serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Name),
                1 => slot.Fill(NameValue),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraNameClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNameClause, Builder>
        {
            protected override OraNameClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraNameClause(ref location);
            }

            protected override OraNameClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNameClause(text);
            }

            public override Builder CreateBuilder(OraNameClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Keeps this node's keyword and uses nameValue if given, else the current name, so passing
        /// null cannot clear the name. The new node is registered through TrackCopy. This method
        /// hides the base Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new OraNameClause Copy(SqlName nameValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateNameClause(Name, nameValue ?? NameValue);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from each child after the replacer context has processed it, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNameClause(
                ctx.Apply(Name),
                ctx.Apply(NameValue)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : OraCompound.CompoundSerializer<OraNameClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraNameClause node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.NameValue);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a stored null child is accepted here without an
            /// ArgumentNullException.
            /// </summary>
            protected override OraNameClause CreateObject(SerializerContext ctx)
            {
                return new OraNameClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraNameClause>
        {
            private BaseBuilder.Member<SqlName> nameValue;

            public Builder(OraNameClause origin = null) : base (origin)
            {
                // Seeds the member from the origin, so reading NameValue before any set returns
                // the existing child.
                if (origin != null)
                {
                    nameValue.Value = origin.NameValue;
                }
            }

            public override int TypeId =>
                OraConstants.NameClause;

            public SqlName NameValue
            {
                get { return nameValue.Value; }
                set 
                { 
                    // Rejects null, so a set name can be replaced but never cleared through this
                    // property.
                    var val = value ?? 
                        throw new ArgumentNullException("value", "NameValue value can't be null.");
                    nameValue.SetValue(val, this);
                }
            }

            /// <summary>
            /// Returns a child builder for NameValue, obtained through factory and held in the
            /// nameValue member, so the child can be edited in place before Build.
            /// </summary>
            public TBuilder GetNameValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref nameValue);
            }

            public void SetNameValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                nameValue.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameValueSlot()
            {
                // Wraps a by-ref accessor to the nameValue member, so a proxy can read or replace
                // it without naming the field.
                return CreateMemberProxy(this, builder => ref builder.nameValue);
            }

            protected override OraNameClause BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's keyword. If
                // GetValue yields null, Copy's ?? keeps the origin's name.
                if (Origin != null)
                {
                    return Origin.Copy(
                        nameValue.GetValue(),
                        CopyTrackerToken
                        );
                }
                // Without an origin, a missing name that raises ArgumentNullException is caught
                // and rethrown as the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.NameClause(
                        nameValue.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
