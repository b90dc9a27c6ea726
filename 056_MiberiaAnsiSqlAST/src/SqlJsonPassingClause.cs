using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    // AUTO-GENERATED.
    // DO NOT EDIT THIS CODE DIRECTLY.
    // Use the T4 compiler to regenerate this file.

    [SuppressMessage("SonarLint", "S1144:Unused private types or members should be removed", Justification = "Warning is not justified on auto-generated code.")]
    [SuppressMessage("SonarLint", "S2223:Non-constant static fields should not be visible", Justification = "Warning is not justified on auto-generated code.")]
    [ExcludeFromCodeCoverage]
    public class SqlJsonPassingClause : SqlCompound
    {
        #region Node members

        public readonly SqlKeyword Passing;

        public readonly Sequence<SqlJsonArgument, SqlComma> Arguments;

        public const string NodeName = "JsonPassingClause";

        #endregion

        #region mirror constructor

        internal SqlJsonPassingClause(SqlKeyword passing, Sequence<SqlJsonArgument, SqlComma> arguments) : this(MemberValidation(passing, arguments) ? passing : null, arguments, 0) { }

        private static bool MemberValidation(SqlKeyword passing, Sequence<SqlJsonArgument, SqlComma> arguments)
        {
            var arg = passing == null ? "Passing" : arguments == null ? "Arguments" : null;
            if (arg != null) throw new ArgumentNullException(arg, "SqlJsonPassingClause must not contain null members.");
            return true;
        }

        protected SqlJsonPassingClause(SqlKeyword passing, Sequence<SqlJsonArgument, SqlComma> arguments, int __filler) : base(0)
        {
            Passing = passing;

            Arguments = arguments;
        }

        internal SqlJsonPassingClause(SqlKeyword passing, Sequence<SqlJsonArgument, SqlComma> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(passing, arguments) ? passing : null, arguments) { }

        protected SqlJsonPassingClause(ref LocationInfo locationInfo, SqlKeyword passing, Sequence<SqlJsonArgument, SqlComma> arguments) : base(ref locationInfo, false)
        {
            Passing = passing;

            Arguments = arguments;
        }

        #endregion

        #region error constructors

        protected SqlJsonPassingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        protected internal SqlJsonPassingClause(Sequence<PlainAtom> text) : base(text)
        { }

        #endregion

        #region PlainNode constructors

        protected internal SqlJsonPassingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected SqlJsonPassingClause(PlainAtom node) : base(node) { }

        #endregion

        protected override int AstType => SqlConstants.JsonPassingClause;

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Passing);

                case 1: return Arguments.Fill(ref slot);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 2;

        #region Properties

        private static Factory<SqlJsonPassingClause, Builder> factory;
        public static new Factory<SqlJsonPassingClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copying

        public SqlJsonPassingClause Copy(Sequence<SqlJsonArgument, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateJsonPassingClause(Passing, arguments ?? Arguments);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateJsonPassingClause(ctx.Apply(Passing), ctx.Apply(Arguments));

        #endregion

        #region node NodeFactory class

        private class NodeFactory : Factory<SqlJsonPassingClause, Builder>
        {
            protected override SqlJsonPassingClause CreateErrorNode(ref LocationInfo location) => new SqlJsonPassingClause(ref location);
            protected override SqlJsonPassingClause CreateErrorNode(Sequence<PlainAtom> text) => new SqlJsonPassingClause(text);
            public override Builder CreateBuilder(SqlJsonPassingClause node) => new Builder(node);
        }

        #endregion

        #region Serialization

        private const long uniqueKey = 639276723485977985L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlJsonPassingClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlJsonPassingClause node, SerializerContext ctx)
            {
                ctx.Write(node.Passing);

                node.Arguments.Serialize(ctx);
            }

            protected override SqlJsonPassingClause CreateObject(SerializerContext ctx)
            {
                return new SqlJsonPassingClause((SqlKeyword)ctx.Read(), Sequence<SqlJsonArgument, SqlComma>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonPassingClause>
        {
            private Sequence<SqlJsonArgument, SqlComma> arguments;

            private SequenceBuilder<SqlJsonArgument, SqlComma> argumentsBuilder;

            public Builder(SqlJsonPassingClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    arguments = origin.Arguments;
                }
            }

            public override int TypeId => SqlConstants.JsonPassingClause;

            #region Properties

            public SequenceBuilder<SqlJsonArgument, SqlComma> ArgumentsBuilder
            {
                get => this.argumentsBuilder ?? (this.argumentsBuilder = this.CreateSequenceBuilder(arguments));
            }

            public Sequence<SqlJsonArgument, SqlComma> Arguments
            {
                get => this.arguments;
                set
                {
                    this.arguments = value;
                    this.SetModified();
                    this.argumentsBuilder = null;
                }
            }

            #endregion

            #region Build method
            protected override SqlJsonPassingClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(argumentsBuilder?.Build() ?? arguments, CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.JsonPassingClause(argumentsBuilder?.Build() ?? arguments, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }

        #endregion
    }
}
