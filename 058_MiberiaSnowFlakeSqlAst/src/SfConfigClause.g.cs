 using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// This is a generated class representing a ConfigClause node.
    /// </summary>
    public class SfConfigClause
        : SfCompound
        , ISfCreateTaskOption
    {
        #region Members

        public readonly SfKeyword Config;
        public readonly SqlOperator Assign;
        public readonly SfDollarQuotedString Value;

        #endregion
        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SfConfigClause(SfKeyword config, SqlOperator assign, SfDollarQuotedString value) : this(MemberValidation(config, assign, value) ? config : null, assign, value, 0) {}
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword config, SqlOperator assign, SfDollarQuotedString value) {
            string nullName = config == null ? "Config" : assign == null ? "Assign" : value == null ? "Value" : null;
            if (nullName != null) throw new System.ArgumentNullException(nullName, "SfConfigClause must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfConfigClause(SfKeyword config, SqlOperator assign, SfDollarQuotedString value, int __filler) : base(0) {
            Config = config;
            Assign = assign;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal SfConfigClause(SfKeyword config, SqlOperator assign, SfDollarQuotedString value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(config, assign, value) ? config : null, assign, value) {}
        [ExcludeFromCodeCoverage]
        protected SfConfigClause(ref LocationInfo locationInfo, SfKeyword config, SqlOperator assign, SfDollarQuotedString value) : base(ref locationInfo, false) {
            Config = config;
            Assign = assign;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected SfConfigClause(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SfConfigClause(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SfConfigClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SfConfigClause(PlainAtom node) : base(node) {}

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ConfigClause; } }
        #endregion

        #region Methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0 : return slot.Fill(Config);
                case 1 : return slot.Fill(Assign);
                case 2 : return slot.Fill(Value);
                default : throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfConfigClause, Builder> {
            #region Methods

            protected override SfConfigClause CreateErrorNode(ref LocationInfo location) { return new SfConfigClause(ref location); }
            protected override SfConfigClause CreateErrorNode(Sequence<PlainAtom> text) { return new SfConfigClause(text); }
            public override Builder CreateBuilder(SfConfigClause node) { return new Builder(node); }

            #endregion
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfConfigClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion
        #region Copy methods

        [ExcludeFromCodeCoverage]
        public SfConfigClause Copy(SfDollarQuotedString value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = SfEmit.Instance.CreateConfigClause(Config, Assign, (Object)value == null ? Value : value);
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateConfigClause(ctx.Apply(Config), ctx.Apply(Assign), ctx.Apply(Value));
        }
        #endregion

        #region Constants

        private const long uniqueKey = 639276724022646992L;
        public const string NodeName = "ConfigClause";

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfConfigClause>
        {
            #region Properties

            public override long Key { get { return uniqueKey; } }

            #endregion

            #region Methods

            protected override void WriteChildren(SfConfigClause node, SerializerContext ctx) {
                ctx.Write(node.Config);
                ctx.Write(node.Assign);
                ctx.Write(node.Value);
            }

            protected override SfConfigClause CreateObject(SerializerContext ctx) { return new SfConfigClause((SfKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SfDollarQuotedString)ctx.Read(), 0); }

            #endregion
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfConfigClause>
        {
            #region Properties
            private SfDollarQuotedString value;

            public override int TypeId { get { return SfConstants.ConfigClause; } }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SfDollarQuotedString Value { 
                get { return value;} 
                set {
                    if( Origin == null && value == null ) throw new System.ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    base.SetModified();
                }
            }
            #endregion
            #region Constructors

            public Builder(SfConfigClause origin = null) : base(origin) {
                if (origin != null) {
                    this.value = origin.Value;
                }
            }

            #endregion

            #region Methods

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfConfigClause BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(value, this.CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.ConfigClause(value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            #endregion
        }
        #endregion
    }
}
