/*
 * Models a PostgreSQL "alter routine" statement as a syntax-tree node that extends the ANSI
 * alter-routine node with a parameter list placed after the routine designator. New nodes come
 * from the internal constructors, which reject null members before the base constructor runs. They
 * can also come from the nested Builder, which either copies an existing node or emits a fresh one
 * through PgEmit, and from the Serializer, which writes the four children in slot order and reads
 * them back in that same order. Copy and Replace rebuild the node through PgEmit and carry the
 * Alter keyword along. A lazily created NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Miberia.AnsiSql.AST;

    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;

    using LanguageServices = Zenletia.Common.AST.LanguageServices;

                                        
    /// <summary>
    /// <para>
    /// Pg 'alter routine' statement.
    /// </para>
    /// <para>
    /// The structural model of this node is as follows:
    /// <code>
    /// PgAlterRoutineStatement
    /// : SqlKeyword
    /// { SqlRoutineDesignator }
    /// { SqlParameterList }
    /// { ISqlRoutineCharacteristic }*
    /// ;
    /// </code>
    /// </para>
    /// </summary>
    public class PgAlterRoutineStatement : Miberia.AnsiSql.AST.SqlAlterRoutineStatement, IPgAst
    {
        /// <summary>
        /// The one child this class adds to the base node. The attribute places it after
        /// RoutineDesignator, which matches slot 2 in GetSlot and the write order in the
        /// Serializer. The error and text constructors never assign it, so it is null on those
        /// nodes.
        /// </summary>
        [AfterAttribute("RoutineDesignator")]
        public readonly SqlParameterList ParameterList;
        
        
    #region Constructors
    
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so a null member
        /// throws before any base constructor runs. It returns true or throws, so the conditional
        /// always passes alter through unchanged. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterRoutineStatement(SqlKeyword alter, SqlRoutineDesignator routineDesignator, SqlParameterList parameterList, Sequence<ISqlRoutineCharacteristic> options)
            : this(MemberValidation(alter, routineDesignator, parameterList, options) ? alter : null, routineDesignator, parameterList, options, 0)
        { }

        /// <summary>
        /// Checks members in the order Alter, RoutineDesignator, ParameterList, Options and reports
        /// only the first null one. For example, if both alter and options are null, the
        /// exception's parameter name is "Alter".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlRoutineDesignator routineDesignator, SqlParameterList parameterList, Sequence<ISqlRoutineCharacteristic> options)
        {
            string argumentCheck = null;

            if (alter == null) argumentCheck = "Alter";
            else if (routineDesignator == null) argumentCheck = "RoutineDesignator";
            else if (parameterList == null) argumentCheck = "ParameterList";
            else if (options == null) argumentCheck = "Options";

            if (argumentCheck != null)
                throw new ArgumentNullException(argumentCheck, "PgAlterRoutineStatement must not contain null members.");

            return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload a signature distinct from the validating
        /// internal one. Calls made here skip validation, and Serializer.CreateObject builds nodes
        /// through this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterRoutineStatement(SqlKeyword alter, SqlRoutineDesignator routineDesignator, SqlParameterList parameterList, Sequence<ISqlRoutineCharacteristic> options, int __filler)
            : base(alter, routineDesignator, options, 0)
        {
            // Reading the static InitToken forces the class's static fields, including the
            // PgLanguageServices token, to be initialised before the node is used. The value
            // itself is discarded.
            _ = InitToken;

            ParameterList = parameterList;
        }

        /// <summary>
        /// Follows the same validate-then-chain pattern as the first internal constructor, and also
        /// records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterRoutineStatement(SqlKeyword alter, SqlRoutineDesignator routineDesignator, SqlParameterList parameterList, Sequence<ISqlRoutineCharacteristic> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, routineDesignator, parameterList, options) ? alter : null, routineDesignator, parameterList, options)
        { }

        [ExcludeFromCodeCoverage]
        protected PgAlterRoutineStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlRoutineDesignator routineDesignator, SqlParameterList parameterList, Sequence<ISqlRoutineCharacteristic> options)
            : base(ref locationInfo, alter, routineDesignator, options)
        {
            _ = InitToken;

            ParameterList = parameterList;
        }

        /// <summary>
        /// Error node that records only its location and error flag. ParameterList stays null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterRoutineStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text. NodeFactory uses it for the text-based CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterRoutineStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error. NodeFactory uses it for the location-based
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterRoutineStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterRoutineStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
                
        #region AST Overrides
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AlterRoutineStatement; } }

        /// <summary>
        /// Maps child indexes to members: 0 Alter, 1 RoutineDesignator, 2 ParameterList, 3 Options.
        /// Options fills the slot through the sequence's own Fill. Any other index throws, so this
        /// switch and SlotCount must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.RoutineDesignator);
                case 2: return slot.Fill(this.ParameterList);
                case 3: return this.Options.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }    
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion AST Overrides
    
    #endregion Constructors

    #region Factory

        public const string NodeName = "AlterRoutineStatement";

        /// <summary>
        /// Supplies error nodes and builders for this node type to the generic Factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterRoutineStatement, PgAlterRoutineStatement.Builder>
        {
            protected override PgAlterRoutineStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterRoutineStatement(ref location);
            }

            protected override PgAlterRoutineStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterRoutineStatement(text);
            }

            public override PgAlterRoutineStatement.Builder CreateBuilder(PgAlterRoutineStatement node)
            {
                return new PgAlterRoutineStatement.Builder(node);
            }
        }

        /// <summary>
        /// Created on the first get and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterRoutineStatement, Builder> Factory
        {
            get { return (PgAlterRoutineStatement.factory) ?? 
                    (PgAlterRoutineStatement.factory = new NodeFactory()); }
        }

        private static readonly Nil InitToken = PgLanguageServices.InitToken;

        private static PgAlterRoutineStatement.NodeFactory factory = null;

        /// <summary>
        /// Exported through MEF as a serializer delegate. Key tags this node type's records.
        /// WriteChildren and CreateObject must keep the same child order, or children are read back
        /// into the wrong members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterRoutineStatement>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgAlterRoutineStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.RoutineDesignator);
                ctx.Write(node.ParameterList);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in write order and calls the unvalidated constructor, so nulls
            /// read from the stream are not rejected here.
            /// </summary>
            protected override PgAlterRoutineStatement CreateObject(SerializerContext ctx)
            {
                return new PgAlterRoutineStatement((SqlKeyword)ctx.Read(), (SqlRoutineDesignator)ctx.Read(), (SqlParameterList)ctx.Read(), Sequence<ISqlRoutineCharacteristic>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723731415163L;


        /// <summary>
        /// Mutable staging for a new or changed node. Alter has no builder member: it comes from
        /// Origin when copying, or from PgEmit when building fresh.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PgAlterRoutineStatement>
        {
            private BaseBuilder.Member<SqlRoutineDesignator> routineDesignator;

            private BaseBuilder.Member<SqlParameterList> parameterList;

            private Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> options;

            /// <summary>
            /// With an origin, seeds every member from it, so members that are never touched are
            /// reused as they stand when the node is built.
            /// </summary>
            public Builder(PgAlterRoutineStatement origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    this.routineDesignator.Value = origin.RoutineDesignator;
                    this.parameterList.Value = origin.ParameterList;
                    this.options = origin.Options;
                }
            }

            public override int TypeId { get { return PgConstants.AlterRoutineStatement; } }

            public SqlRoutineDesignator RoutineDesignator
            {
                get { return this.routineDesignator.Value; }
                set
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "RoutineDesignator value can't be null.");
                    this.routineDesignator.SetValue(value, this);
                }
            }

            /// <summary>
            /// Hands back a nested builder for the designator, created through the given factory.
            /// At build time its result is read through routineDesignator.GetValue().
            /// </summary>
            public TBuilder GetRoutineDesignatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineDesignator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlRoutineDesignator, TNode, TBuilder>(factory, ref this.routineDesignator);
            }

            public void SetRoutineDesignatorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineDesignator
            {
                this.routineDesignator.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reads and writes the routineDesignator member by reference.
            /// </summary>
            public MemberProxy<SqlRoutineDesignator> GetRoutineDesignatorSlot()
            {
                return CreateMemberProxy<PgAlterRoutineStatement.Builder, SqlRoutineDesignator>(this, m => ref m.routineDesignator);
            }
            
            public SqlParameterList ParameterList
            {
                get { return this.parameterList.Value; }
                set
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "ParameterList value can't be null.");
                    this.parameterList.SetValue(value, this);
                }
            }

            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlParameterList, TNode, TBuilder>(factory, ref this.parameterList);
            }

            /// <summary>
            /// Shortcut that uses the default SqlParameterList factory.
            /// </summary>
            public SqlParameterList.Builder GetParameterListBuilder()
            {
                return GetParameterListBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
            }

            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlParameterList
            {
                this.parameterList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParameterList> GetParameterListSlot()
            {
                return CreateMemberProxy<PgAlterRoutineStatement.Builder, SqlParameterList>(this, m => ref m.parameterList);
            }
            
            /// <summary>
            /// Created from the current options on first access to OptionsBuilder. Setting Options
            /// throws it away, so later edits start from the new sequence.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<ISqlRoutineCharacteristic> optionsBuilder;

            public Zenletia.Common.AST.SequenceBuilder<ISqlRoutineCharacteristic> OptionsBuilder
            {
                get { return optionsBuilder ?? (optionsBuilder = base.CreateSequenceBuilder<ISqlRoutineCharacteristic>(this.options)); }
            }

            public Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> Options 
            { 
                get { return this.options; }
                set { this.options = value; SetModified(); this.optionsBuilder = null; }
            }

            /// <summary>
            /// With an origin, builds through Copy. Otherwise it emits a new node with the
            /// builder's Comments and turns a missing-member ArgumentNullException into the
            /// builder's own error. In both paths a nested parameter-list builder wins over the
            /// stored value, and an options builder wins over the stored sequence.
            /// </summary>
            protected override PgAlterRoutineStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        routineDesignator: routineDesignator.GetValue(), 
                        parameterList: parameterList.Builder?.Build() ?? parameterList.Value, 
                        options: (this.optionsBuilder != null) ? optionsBuilder.Build() : options, 
                        trackerTokenSource: CopyTrackerToken); 
                }

                try
                {
                    return PgEmit.Instance.AlterRoutineStatement(
                        routineDesignator.GetValue(), 
                        parameterList.Builder?.Build() ?? parameterList.Value, 
                        (this.optionsBuilder != null) ? optionsBuilder.Build() : options, 
                        Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    #endregion Factory

    #region Copy and Replace
    
        /// <summary>
        /// Each null argument keeps the current member, so Copy cannot clear a member, and Alter is
        /// taken unchanged from this node. TrackCopy then links the copy to the original through
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterRoutineStatement Copy(SqlRoutineDesignator routineDesignator = null, SqlParameterList parameterList = null, Sequence<ISqlRoutineCharacteristic> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PgEmit.Instance.CreateAlterRoutineStatement(Alter, routineDesignator ?? RoutineDesignator, parameterList ?? ParameterList, options ?? Options);

            this.TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }
    
        /// <summary>
        /// Rebuilds the node with the replacer applied to all four children, including Alter, in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterRoutineStatement(
                ctx.Apply(this.Alter), ctx.Apply(this.RoutineDesignator), ctx.Apply(this.ParameterList), ctx.Apply(this.Options));
        }
    #endregion Copy and Replace

        
        
        #region LanguageServices
        /// <summary>
        /// Points language services at the Pg implementation rather than the ANSI base's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
        #endregion

    }
}
