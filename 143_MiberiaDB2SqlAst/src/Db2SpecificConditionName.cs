/*
 * Models a DB2 exception condition identified by one SqlName, and reports that name in full format
 * as its condition type. The internal constructors reject a null name, then hand off to protected
 * constructors that store it. Error constructors build placeholders from a location or raw text
 * and leave the name unset. The single child appears at slot index 0 and is written and read by
 * the Serializer. The name only changes by making a new node through Copy, Replace or Builder,
 * each of which goes through Db2Emit.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2SpecificConditionName : SqlExceptionCondition
    {
        /// <summary>
        /// Assigned only by constructors. It stays null in error-placeholder nodes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName ConditionName;
        public const string NodeName = "SpecificConditionName";
        /// <summary>
        /// Set from Db2LanguageServices.InitToken in the static constructor and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723740654242L;

        /// <summary>
        /// The condition type is the name rendered with NameFormat.Fullname.
        /// </summary>
        public override string GetConditionType()
        {
            return ConditionName.GetName(Miberia.AnsiSql.AST.NameFormat.Fullname);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal Db2SpecificConditionName(Miberia.AnsiSql.AST.SqlName conditionName)
            : this(MemberValidation(conditionName) ? conditionName : default, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName conditionName)
        {
            string memberName = null;
            if (conditionName == null) memberName = nameof(ConditionName);
            if (memberName != null) throw new System.ArgumentNullException(memberName, "Db2SpecificConditionName must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2SpecificConditionName(Miberia.AnsiSql.AST.SqlName conditionName, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.ConditionName = conditionName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal Db2SpecificConditionName(Miberia.AnsiSql.AST.SqlName conditionName, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(conditionName) ? conditionName : default)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2SpecificConditionName(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName conditionName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ConditionName = conditionName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2SpecificConditionName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal Db2SpecificConditionName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal Db2SpecificConditionName(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected Db2SpecificConditionName(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return Miberia.DB2.Sql.Ast.Db2Constants.SpecificConditionName; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ConditionName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<Db2SpecificConditionName, Builder> Factory
        {
            // Created on first read and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public Db2SpecificConditionName Copy(Miberia.AnsiSql.AST.SqlName conditionName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2SpecificConditionName copyResult = Db2Emit.Instance.CreateSpecificConditionName(conditionName ?? ConditionName);
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over the name and rebuilds through Db2Emit, always
            // producing a new node.
            return Db2Emit.Instance.CreateSpecificConditionName(ctx.Apply((ConditionName)));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        static Db2SpecificConditionName()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2SpecificConditionName, Db2SpecificConditionName.Builder>
        {
            protected override Db2SpecificConditionName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2SpecificConditionName(ref location);
            }

            protected override Db2SpecificConditionName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2SpecificConditionName(text);
            }

            public override Db2SpecificConditionName.Builder CreateBuilder(Db2SpecificConditionName node)
            {
                return new Db2SpecificConditionName.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2SpecificConditionName>
        {
            public override long Key
            {
                get { return Db2SpecificConditionName.uniqueKey; }
            }

            protected override void WriteChildren(Db2SpecificConditionName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ConditionName);
            }

            protected override Db2SpecificConditionName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2SpecificConditionName((Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2SpecificConditionName>
        {
            private Member<Miberia.AnsiSql.AST.SqlName> conditionName;

            public Builder(Db2SpecificConditionName origin = null)
                : base(origin)
            {
                // Without an origin the name stays unset until it is assigned, and building then
                // reports the missing member.
                if (origin == null) return;
                this.conditionName.Value = origin.ConditionName;
            }

            public override int TypeId => Miberia.DB2.Sql.Ast.Db2Constants.SpecificConditionName;

            public Miberia.AnsiSql.AST.SqlName ConditionName
            {
                get { return conditionName.Value; }
                // Rejects null at once with ArgumentNullException.
                set { conditionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ConditionName)} value can't be null."), this); }
            }

            public TBuilder GetConditionNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for the name, created through the given factory and
                // held in the conditionName member.
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref conditionName);
            }

            public void SetConditionNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                conditionName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetConditionNameSlot()
            {
                // The proxy reaches the conditionName member by reference, so edits through it
                // change this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.conditionName);
            }

            protected override Db2SpecificConditionName BuildImpl()
            {
                // With an origin, the staged name goes through Copy, which keeps the copy linked
                // to the origin through CopyTrackerToken.
                if (Origin != null) return Origin.Copy(this.conditionName.GetValue(), CopyTrackerToken);
                // Without an origin, Db2Emit checks the name. Its ArgumentNullException becomes
                // the builder's missing-member exception.
                try
                {
                    return Db2Emit.Instance.SpecificConditionName(this.conditionName.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
