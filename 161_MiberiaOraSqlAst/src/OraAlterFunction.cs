/*
 * Models an Oracle ALTER FUNCTION statement as a syntax-tree node with four read-only children:
 * the ALTER keyword, the FUNCTION keyword, the function name and an alter action. The internal
 * constructors check that no child is null and then hand off to protected constructors that only
 * assign fields, while the error-node constructors leave the children unset. GetSlot and SlotCount
 * expose the children in a fixed order, 0 to 3, and the Serializer writes and reads them in that
 * same order. Copy and the Builder both produce new nodes through OraEmit. They can change only
 * the name and the action, and Copy keeps the node's own keywords.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    [Category("DDL", true, false)]
    [GrammarElement("ALTER FUNCTION", true, false) ]
    public class OraAlterFunction : SqlAlterStatement
        , ISqlCodeUnit
    {
        /// <summary>
        /// Children in slot order 0 to 3; GetSlot, WriteChildren and CreateObject all depend on
        /// this order matching.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Function;
        public readonly SqlName FunctionName;
        public readonly ISqlAlterStatementAction Action;

        public const string NodeName = "AlterFunction";

        /// <summary>
        /// Set once in the static constructor from OraLanguageServices; every instance constructor
        /// reads it, so the class's static initialization has finished before any node field is
        /// assigned.
        /// </summary>
        private static readonly Nil InitToken;

        static OraAlterFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        public string CodeUnitCategory { get { return "FUNCTION"; } }
        public ElementKind GetElementKind() { return ElementKind.AlterFunction; }

        #region Constructors

        /// <summary>
        /// A constructor initializer cannot contain statements, so the validation runs inside the
        /// argument list. The conditional always yields alter, because MemberValidation either
        /// returns true or throws. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterFunction(SqlKeyword alter, SqlKeyword function, SqlName functionName, ISqlAlterStatementAction action)
            : this(MemberValidation(alter, function, functionName, action) ? alter : null, function, functionName, action, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword function, SqlName functionName, ISqlAlterStatementAction action)
        {
            // Children are checked in declaration order and the first null one is reported. For
            // example, if both function and action are null, only Function is named in the
            // exception.
            string badParameter =
                alter is null       ? nameof(Alter)
                : function is null  ? nameof(Function)
                : functionName is null  ? nameof(FunctionName)
                : action is null    ? nameof(Action)
                : null;

            if (badParameter != null)
            {
                throw new ArgumentNullException(badParameter, $"{nameof(OraAlterFunction)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterFunction(SqlKeyword alter, SqlKeyword function, SqlName functionName, ISqlAlterStatementAction action, int __filler)
            : base(0)
        {
            _ = InitToken;

            Alter = alter;
            Function = function;
            FunctionName = functionName;
            Action = action;
        }

        /// <summary>
        /// Uses the same validation trick as the plain overload; the protected target takes
        /// locationInfo first so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterFunction(SqlKeyword alter, SqlKeyword function, SqlName functionName, ISqlAlterStatementAction action, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, function, functionName, action) ? alter : null, function, functionName, action)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterFunction(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword function, SqlName functionName, ISqlAlterStatementAction action)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            Alter = alter;
            Function = function;
            FunctionName = functionName;
            Action = action;

        }

        /// <summary>
        /// Error-node form: all four children stay null, so GetSlot returns null-filled slots for
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterFunction(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterFunction(Sequence<PlainAtom> text) 
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag to the base, so this creates a located error node with no
        /// children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion Constructors

        #region Base methods
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AlterFunction; }
        }

        /// <summary>
        /// Maps a slot index to a child in declaration order. Any index outside 0 to 3, such as 4
        /// (equal to SlotCount), throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Function);
                case 2:
                    return slot.Fill(FunctionName);
                case 3:
                    return slot.Fill(Action);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion Base methods

        #region Factory
        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterFunction, OraAlterFunction.Builder>
        {
            protected override OraAlterFunction CreateErrorNode(ref LocationInfo location)
                => new OraAlterFunction(ref location);
            protected override OraAlterFunction CreateErrorNode(Sequence<PlainAtom> text)
                => new OraAlterFunction(text);

            public override OraAlterFunction.Builder CreateBuilder(OraAlterFunction node) => new OraAlterFunction.Builder(node);
        }

        /// <summary>
        /// Created on first access and cached in the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterFunction, OraAlterFunction.Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        #endregion Factory

        #region Copy

        /// <summary>
        /// A null argument means "keep the current child", so Copy cannot clear a child. Alter and
        /// Function are always reused from this node. TrackCopy links the new node to this one
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterFunction Copy(
            SqlName functionName = null,
            ISqlAlterStatementAction action = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateAlterFunction(
                Alter,
                Function,
                functionName ?? FunctionName,
                action ?? Action);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, every child, including both keywords, passes through ctx.Apply, so a
        /// replacement can also substitute the keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateAlterFunction(
                ctx.Apply(Alter),
                ctx.Apply(Function),
                ctx.Apply(FunctionName),
                ctx.Apply(Action));

        #endregion Copy

        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        #endregion Language Services

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterFunction>
        {
            /// <summary>
            /// Only the name and action are builder members; when seeded from origin, the keywords
            /// come back later through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(OraAlterFunction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    functionName.Value = origin.FunctionName;
                    action.Value = origin.Action;
                }
            }

            #region Properties
            public override int TypeId => OraConstants.AlterFunction;

            public SqlName FunctionName
            {
                get { return functionName.Value; }
                // Rejects null at assignment time instead of waiting until BuildImpl runs.
                set { functionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(FunctionName)} value can't be null."), this); }
            }
            public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref functionName);
            }
            public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                functionName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetFunctionNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own storage rather than a copy of it.
                return CreateMemberProxy(this, static (Builder builder) => ref builder.functionName);
            }
            public ISqlAlterStatementAction Action
            {
                get { return action.Value; }
                // Same null rule as FunctionName.
                set { action.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Action)} value can't be null."), this); }
            }
            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlAlterStatementAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref action);
            }
            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlAlterStatementAction
            {
                action.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlAlterStatementAction> GetActionSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.action);
            }

            #endregion Properties

            /// <summary>
            /// With an origin, the node is rebuilt by copying it, so its keywords and copy tracking
            /// are kept. Without one, only the name, the action and Comments go to OraEmit. A
            /// missing member shows up as an ArgumentNullException, which is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraAlterFunction BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(functionName.GetValue(), action.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterFunction(functionName.GetValue(), action.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Default members hold no value until they are set or seeded from origin, which lets
            /// BuildImpl detect members that were never provided.
            /// </summary>
            private Member<SqlName> functionName = default;
            private Member<ISqlAlterStatementAction> action = default;
        }

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAlterFunction>
        {
            /// <summary>
            /// Identifies this serializer through the uniqueKey constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(OraAlterFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Function);
                ctx.Write(node.FunctionName);
                ctx.Write(node.Action);
            }

            /// <summary>
            /// Reads the four children in the order WriteChildren wrote them and uses the __filler
            /// constructor, so a deserialized node skips MemberValidation.
            /// </summary>
            protected override OraAlterFunction CreateObject(SerializerContext ctx)
                => new OraAlterFunction(
                        (SqlKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(),
                        (SqlName)ctx.Read(),
                        (ISqlAlterStatementAction)ctx.Read(),
                        0);
        }

        private const long uniqueKey = 639276723778322709L;
        #endregion Serialization
    }

}
