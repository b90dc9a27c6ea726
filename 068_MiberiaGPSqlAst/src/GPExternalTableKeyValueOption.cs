// *********************************************************
// NOTE: This file was auto-generated.
// Do not edit manually.  All changes will be overwritten.
// *********************************************************


using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
    public class GPExternalTableKeyValueOption : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, IGPExternalTableOption, IGPCompound
    {

        public readonly PgKeyword Options;

        public readonly SqlPunctuator Lpar;

        public readonly Sequence<SqlNameExprValue, SqlComma> OptionsList;

        public readonly SqlPunctuator Rpar;
        new public const string NodeName = "ExternalTableKeyValueOption";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal GPExternalTableKeyValueOption(PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar)
            : this(MemberValidation(options, lpar, optionsList, rpar) ? options : null, lpar, optionsList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar)
        {
            string nullMember = options == null ? "Options" : lpar == null ? "Lpar" : optionsList == null ? "OptionsList" : rpar == null ? "Rpar" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "GPExternalTableKeyValueOption must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableKeyValueOption(PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Options = options;
            this.Lpar = lpar;
            this.OptionsList = optionsList;
            this.Rpar = rpar;
        }


        [ExcludeFromCodeCoverage]
        internal GPExternalTableKeyValueOption(PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(options, lpar, optionsList, rpar) ? options : null, lpar, optionsList, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableKeyValueOption(ref LocationInfo locationInfo, PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Options = options;
            this.Lpar = lpar;
            this.OptionsList = optionsList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableKeyValueOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableKeyValueOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableKeyValueOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableKeyValueOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return GPConstants.ExternalTableKeyValueOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Options);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.OptionsList.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<GPExternalTableKeyValueOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public GPExternalTableKeyValueOption Copy(Sequence<SqlNameExprValue, SqlComma> optionsList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = GPEmit.Instance.CreateExternalTableKeyValueOption(this.Options, this.Lpar, optionsList ?? this.OptionsList, this.Rpar);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateExternalTableKeyValueOption(ctx.Apply<PgKeyword>(this.Options), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlNameExprValue, SqlComma>(this.OptionsList), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;

        static GPExternalTableKeyValueOption()
        {
            InitToken = GPLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExternalTableKeyValueOption, Builder>
        {
            protected override GPExternalTableKeyValueOption CreateErrorNode(ref LocationInfo location)
            {
                return new GPExternalTableKeyValueOption(ref location);
            }

            protected override GPExternalTableKeyValueOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExternalTableKeyValueOption(text);
            }

            public override Builder CreateBuilder(GPExternalTableKeyValueOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPExternalTableKeyValueOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(GPExternalTableKeyValueOption node, SerializerContext ctx)
            {
                ctx.Write(node.Options);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize(node.OptionsList, ctx);
                ctx.Write(node.Rpar);
            }

            protected override GPExternalTableKeyValueOption CreateObject(SerializerContext ctx)
            {
                return new GPExternalTableKeyValueOption(
                    (PgKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlNameExprValue, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0
                    );
            }
        }
        new private const long uniqueKey = 639276723827951971L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExternalTableKeyValueOption>
        {
            private Sequence<SqlNameExprValue, SqlComma> optionsList;

            private SequenceBuilder<SqlNameExprValue, SqlComma> optionsListBuilder;

            public Builder(GPExternalTableKeyValueOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.optionsList = origin.OptionsList;
                }
            }

            public override int TypeId { get { return GPConstants.ExternalTableKeyValueOption; } }


            public SequenceBuilder<SqlNameExprValue, SqlComma> OptionsListBuilder => this.optionsListBuilder ?? (this.optionsListBuilder = base.CreateSequenceBuilder<SqlNameExprValue, SqlComma>(this.optionsList));

            public Sequence<SqlNameExprValue, SqlComma> OptionsList
            {
                get
                {
                    return this.optionsList;
                }
                set
                {
                    this.optionsList = value;
                    SetModified();
                    this.optionsListBuilder = null;
                }
            }

            protected override GPExternalTableKeyValueOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.optionsListBuilder?.Build() ?? this.optionsList, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return GPEmit.Instance.ExternalTableKeyValueOption(this.optionsListBuilder?.Build() ?? this.optionsList, Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
