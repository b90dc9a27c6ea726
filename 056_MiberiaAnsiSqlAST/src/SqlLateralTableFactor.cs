/*
 * Models a table factor made of a derived table, its table factor options and an optional LATERAL
 * keyword in front; the derived table and options live in the base SqlDerivedTableFactor. The
 * internal constructors reject a null derived table or options list, while the protected ones only
 * assign fields and are also used by deserialization. Slots, serialization, Copy and Replace all
 * handle the three children in the order LATERAL, derived table, options. The base class's copy
 * hooks are overridden to call Copy, so copies keep this node type and its LATERAL flag. The
 * Builder holds the derived table as a value or nested builder and the options as a sequence or a
 * lazily created sequence builder.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class SqlLateralTableFactor: SqlDerivedTableFactor
    {
        [FirstAttribute()]
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Lateral;
        public const string NodeName = "LateralTableFactor";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485844057L;
        
        /// <summary>
        /// Lateral is not checked here because an empty option is a valid value for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
        {
            if ((derivedTable == null))
            {
                throw new System.ArgumentNullException("DerivedTable", "SqlLateralTableFactor must not contain null members.");
            }
            if ((options == null))
            {
                throw new System.ArgumentNullException("Options", "SqlLateralTableFactor must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Validation runs within the argument list so it fails before the base constructor; the
        /// conditional's default branch is never reached since MemberValidation throws rather than
        /// returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLateralTableFactor(Zenletia.Common.AST.Option<SqlKeyword> lateral, ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options) : this(MemberValidation(derivedTable, options) ? lateral : default, derivedTable, options, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlLateralTableFactor(Zenletia.Common.AST.Option<SqlKeyword> lateral, ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(derivedTable, options) ? lateral : default, derivedTable, options) { }

        /// <summary>
        /// __filler is not read; it separates this unchecked overload from the validating internal
        /// one with the same first three parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLateralTableFactor(Zenletia.Common.AST.Option<SqlKeyword> lateral, ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, int __filler): 
                base(derivedTable, options, 0)
        {
            Lateral = lateral;
        }
        
        /// <summary>
        /// Keeps the source location and hands the derived table and options to the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLateralTableFactor(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> lateral, ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options): 
                base(ref locationInfo, derivedTable, options)
        {
            Lateral = lateral;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlLateralTableFactor(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlLateralTableFactor(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): 
                base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at the given location; NodeFactory.CreateErrorNode uses this and
        /// the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLateralTableFactor(ref Zenletia.Common.AST.LocationInfo locationInfo): 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlLateralTableFactor(PlainAtom node): 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.LateralTableFactor;
            }
        }
        
        /// <summary>
        /// Index 0 is Lateral, 1 is DerivedTable and 2 is Options, matching SlotCount of 3; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return Lateral.Fill(ref slot);
            }
            else
            {
                if ((index == 1))
                {
                    return slot.Fill(DerivedTable);
                }
                else
                {
                    if ((index == 2))
                    {
                        return Options.Fill(ref slot);
                    }
                    else
                    {
                        throw new System.ArgumentException("Index out of bounds");
                    }
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlLateralTableFactor, SqlLateralTableFactor.Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// Routing the base copy hook through Copy keeps the result a SqlLateralTableFactor, and
        /// lateral left at default keeps the current LATERAL keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlDerivedTableFactor CopyDerivedTableFactor(ISqlDerivedTableItem derivedTable, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(derivedTable: derivedTable, options: options, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// Same routing for copies that change only options; the derived table and LATERAL keyword
        /// are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(options: options, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public SqlLateralTableFactor Copy(System.Nullable<bool> lateral = default, Miberia.AnsiSql.AST.ISqlDerivedTableItem derivedTable = default, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // lateral null keeps the current keyword, true puts in a new LATERAL keyword and false
            // removes it; a null derivedTable or options keeps the current child, so Copy(lateral:
            // false) keeps the table and options and drops only LATERAL.
            SqlLateralTableFactor result = SqlEmit.Instance.CreateLateralTableFactor((lateral.HasValue ? lateral.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Keyword.Lateral : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty : Lateral), (derivedTable ?? DerivedTable), (options ?? Options));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, the optional keyword included, goes through the replacer context before
            // a new node is emitted.
            return SqlEmit.Instance.CreateLateralTableFactor(ctx.Apply<SqlKeyword>(Lateral), ctx.Apply<ISqlDerivedTableItem>(DerivedTable), ctx.Apply<ISqlTableFactorOption>(Options));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlLateralTableFactor, SqlLateralTableFactor.Builder>
        {
            protected override SqlLateralTableFactor CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlLateralTableFactor(ref location);
            }

            protected override SqlLateralTableFactor CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlLateralTableFactor(text);
            }

            public override Builder CreateBuilder(SqlLateralTableFactor node)
            {
                return new SqlLateralTableFactor.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlLateralTableFactor>
        {
            public override long Key
            {
                get
                {
                    return SqlLateralTableFactor.uniqueKey;
                }
            }
            
            /// <summary>
            /// Write order LATERAL, derived table, options must stay in step with the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlLateralTableFactor node, SerializerContext ctx)
            {
                node.Lateral.Serialize(ctx);
                ctx.Write<ISqlDerivedTableItem>(node.DerivedTable);
                node.Options.Serialize(ctx);
            }
            
            protected override SqlLateralTableFactor CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null checks and
                // carry no location info.
                return new SqlLateralTableFactor(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), ((ISqlDerivedTableItem)(ctx.Read())), Zenletia.Common.AST.Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<SqlLateralTableFactor>
        {
            private System.Nullable<bool> lateral;
            /// <summary>
            /// Holds either a finished derived table or a nested builder; GetValue is used at build
            /// time to get the node.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<ISqlDerivedTableItem> derivedTable;
            private Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options;
            private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            
            public Builder(SqlLateralTableFactor origin = default): 
                    base(origin)
            {
                if ((origin != null))
                {
                    // Inside this branch HasValue is true, so lateral is set to true; an origin
                    // without LATERAL leaves lateral null, which Copy treats as keep the current
                    // empty option.
                    if (origin.Lateral.HasValue)
                    {
                        lateral = new System.Nullable<bool>(origin.Lateral.HasValue);
                    }
                    derivedTable.Value = origin.DerivedTable;
                    // The origin's options are kept as is; a sequence builder is made only if
                    // OptionsBuilder is accessed.
                    options = origin.Options;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.LateralTableFactor;
                }
            }
            
            public System.Nullable<bool> Lateral
            {
                get
                {
                    return lateral;
                }
                set
                {
                    lateral = value;
                    SetModified();
                }
            }
            
            public ISqlDerivedTableItem DerivedTable
            {
                get
                {
                    return derivedTable.Value;
                }
                set
                {
                    // Null is rejected even when the builder has an origin, so the derived table
                    // can't be cleared through this setter.
                    derivedTable.SetValue((value ?? throw new System.ArgumentNullException("value", "DerivedTable value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Returns a builder of the requested node type for the derived table, kept inside the
            /// derivedTable member so it is built along with this builder.
            /// </summary>
            public TBuilder GetDerivedTableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                        where TNode: class, ISqlDerivedTableItem
                        where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlDerivedTableItem, TNode, TBuilder>(factory, ref derivedTable);
            }
            
            public void SetDerivedTableBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                        where TNode: class, ISqlDerivedTableItem
            {
                derivedTable.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda returns the derivedTable field by reference, so the proxy reads and
            /// writes this builder's own member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<ISqlDerivedTableItem> GetDerivedTableSlot()
            {
                return CreateMemberProxy<Builder, ISqlDerivedTableItem>(this, (Builder builder) => ref builder.derivedTable);
            }
            
            public Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get
                {
                    // Created on first access from the current options; once it exists, BuildImpl
                    // builds from it and ignores the options field.
                    return (optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)));
                }
            }
            
            public Zenletia.Common.AST.Sequence<ISqlTableFactorOption> Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the sequence builder is needed so BuildImpl uses the newly assigned
                    // sequence instead of a builder made from the old one.
                    optionsBuilder = null;
                }
            }
            
            protected override SqlLateralTableFactor BuildImpl()
            {
                if ((Origin != null))
                {
                    // Options come from the sequence builder when one was created; lateral and any
                    // null values fall back to the origin's values inside Copy.
                    return Origin.Copy(lateral, derivedTable.GetValue(), ((optionsBuilder != null) ? optionsBuilder.Build() : options), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // SqlEmit.LateralTableFactor takes the derived table before lateral,
                        // unlike Copy; a missing derived table or options surfaces as the
                        // builder's missing-member exception.
                        return SqlEmit.Instance.LateralTableFactor(derivedTable.GetValue(), lateral, ((optionsBuilder != null) ? optionsBuilder.Build() : options), this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
