/*
 * Models a dynamic SQL variable reference made of an opening punctuator, a variable name and a
 * closing punctuator, stored in that order and exposed as three child slots. The node also acts as
 * an ISqlName by forwarding name queries to VariableName. The internal constructors reject any
 * null member, while the serializer and error paths use protected overloads that do not check.
 * Copy, Replace and the Builder all create nodes through the SqlEmit instance. The Builder edits
 * only the variable name; when it copies an origin, the punctuators come from that origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlDynamicSqlVarRef : SqlCompound, ISqlDynamicSqlVarRef
    {
        public readonly SqlPunctuator DoubleLT;
        public readonly SqlName VariableName;
        public readonly SqlPunctuator DoubleGT;

        /// <summary>
        /// These are explicit interface members, reachable only through ISqlDynamicSqlVarRef or
        /// ISqlName. Each one forwards to VariableName, so the reference can stand wherever a name
        /// is expected.
        /// </summary>
        ISqlName ISqlDynamicSqlVarRef.VariableName => VariableName;

        string ISqlName.GetName(NameFormat format)
        {
            return VariableName.GetName(format);
        }

        System.Collections.Generic.IEnumerable<string> ISqlName.Names { get { return VariableName.Names; } }

        public const string NodeName = "DynamicSqlVarRef";

        /// <summary>
        /// MemberValidation runs first inside the initializer and throws on any null, so the
        /// conditional always forwards doubleLT.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRef(SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT) :
            this(MemberValidation(doubleLT, variableName, doubleGT) ? doubleLT : null, variableName, doubleGT, 0)
        {
        }

        /// <summary>
        /// Checks the members in declaration order and reports the first null one. For example, if
        /// both variableName and doubleGT are null, the exception names VariableName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT)
        {
            var argName =
                 doubleLT == null ? "DoubleLT"
                : variableName == null ? "VariableName"
                : doubleGT == null ? "DoubleGT"
                             : null;
            if (argName != null)
            {
                throw new ArgumentNullException(argName, "SqlDynamicSqlVarRef must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload; the unused int only gives it a signature distinct from the
        /// validating constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRef(SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT, int __filler) : base(0)
        {
            this.DoubleLT = doubleLT;
            this.VariableName = variableName;
            this.DoubleGT = doubleGT;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlDynamicSqlVarRef(SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT, ref LocationInfo locationInfo) :
             this(ref locationInfo, MemberValidation(doubleLT, variableName, doubleGT) ? doubleLT : null, variableName, doubleGT)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRef(ref LocationInfo locationInfo, SqlPunctuator doubleLT, SqlName variableName, SqlPunctuator doubleGT) : base(ref locationInfo, false)
        {
            this.DoubleLT = doubleLT;
            this.VariableName = variableName;
            this.DoubleGT = doubleGT;
        }

        /// <summary>
        /// This constructor and the error and text constructors below leave all three members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlVarRef(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlDynamicSqlVarRef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. Children are written as opening punctuator, name,
        /// then closing punctuator, and CreateObject reads them back in that same order, so the two
        /// methods must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDynamicSqlVarRef>
        {
            public override long Key { get { return SqlDynamicSqlVarRef.uniqueKey; } }

            protected override void WriteChildren(SqlDynamicSqlVarRef node, SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.DoubleLT);
                ctx.Write<SqlName>(node.VariableName);
                ctx.Write<SqlPunctuator>(node.DoubleGT);
            }

            /// <summary>
            /// Each value read is cast to its member type and passed to the unchecked filler
            /// constructor, so null children are not rejected here.
            /// </summary>
            protected override SqlDynamicSqlVarRef  CreateObject(SerializerContext ctx)
            {
                return new SqlDynamicSqlVarRef(
                     (SqlPunctuator)ctx.Read(),
                     (SqlName)ctx.Read(),
                     (SqlPunctuator)ctx.Read(),  0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlDynamicSqlVarRef(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Created lazily by the Factory getter and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDynamicSqlVarRef, Builder>
        {
            protected override SqlDynamicSqlVarRef CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDynamicSqlVarRef(ref location);
            }

            protected override SqlDynamicSqlVarRef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDynamicSqlVarRef(text);
            }

            public override Builder CreateBuilder(SqlDynamicSqlVarRef node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DynamicSqlVarRef; } }

        /// <summary>
        /// Slot indexes follow source order: 0 is the opening punctuator, 1 the name and 2 the
        /// closing punctuator. SlotCount is 3, so only indexes 0 to 2 are valid, and any other
        /// index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.DoubleLT);
                case 1: return slot.Fill(this.VariableName);
                case 2: return slot.Fill(this.DoubleGT);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlDynamicSqlVarRef, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the variable name can be overridden; both punctuators are reused from this node,
        /// and passing null keeps the current name. TrackCopy links the new node to this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlDynamicSqlVarRef Copy(SqlName variableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmpNodeSqlDynamicSqlVarRef = SqlEmit.Instance.CreateDynamicSqlVarRef(        DoubleLT, variableName ?? this.VariableName, DoubleGT    );
            this.TrackCopy(tmpNodeSqlDynamicSqlVarRef, trackerTokenSource);
            return tmpNodeSqlDynamicSqlVarRef;
        }

        /// <summary>
        /// Unlike Copy, this applies the context to all three children, including the punctuators.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDynamicSqlVarRef(        ctx.Apply(DoubleLT), ctx.Apply(VariableName), ctx.Apply(DoubleGT)    );
        }

        private const long uniqueKey = 639276723485668553L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity")]
        public class Builder : CompoundBuilder<SqlDynamicSqlVarRef>
        {
            /// <summary>
            /// Holds the name value or a nested builder that supplies it. The builder keeps no
            /// state for the punctuators.
            /// </summary>
            private Member<SqlName> variableName;

            public Builder(SqlDynamicSqlVarRef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.variableName.Value = origin.VariableName;
                }
            }

            public override int TypeId { get { return SqlConstants.DynamicSqlVarRef; } }

            /// <summary>
            /// The setter throws as soon as it receives null instead of waiting for BuildImpl, and
            /// it passes this builder to SetValue.
            /// </summary>
            public SqlName VariableName
            {
                get { return variableName.Value; }
                set { variableName.SetValue(value ?? throw new ArgumentNullException("value", "VariableName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the name member, created through the given factory; TNode must
            /// be SqlName or a subtype of it.
            /// </summary>
            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                       where TNode : SqlName
                       where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref variableName);
            }

            /// <summary>
            /// Attaches an existing builder that will supply the name at build time.
            /// </summary>
            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                       where TNode : SqlName
            {
                variableName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the variableName field by reference, so the proxy reads and
            /// writes this builder's own member instead of a copy.
            /// </summary>
            public MemberProxy<SqlName> GetVariableNameSlot()
            {
                return CreateMemberProxy(this, m => ref m.variableName);
            }

            /// <summary>
            /// With an origin, the node is a Copy of it with the resolved name, so the origin's
            /// punctuators are kept. Without an origin, only the name and the builder's Comments go
            /// to SqlEmit, and an ArgumentNullException from that call is rethrown as the
            /// missing-member exception.
            /// </summary>
            protected override SqlDynamicSqlVarRef BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        variableName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DynamicSqlVarRef(        variableName.GetValue(), this.Comments    );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
