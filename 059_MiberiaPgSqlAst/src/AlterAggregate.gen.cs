/*
 * Represents a PostgreSQL ALTER AGGREGATE statement as an immutable node with seven required
 * children: keyword, keyword, name, left parenthesis, aggregate signature, right parenthesis and
 * alter action. The same child order is used by the constructors, GetSlot, Replace and the
 * Serializer's write and read. Internal constructors reject null children through MemberValidation
 * before chaining to protected constructors, which only assign fields. The protected constructors
 * also serve the serializer and the error-node paths. Copy and Replace rebuild the node through
 * PgEmit. The nested Builder edits only the name, signature and action; the keyword and punctuator
 * tokens come from the origin node or from PgEmit.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using AstCopy = System.Func<System.Tuple<Zenletia.Common.AST.IAst, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.ICompound>, Zenletia.Common.AST.IAst>;
using S = Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using ArtAst=Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Alter Aggregate statement for PostgreSQL
    /// </summary>
    
    public class PgAlterAggregate : Miberia.AnsiSql.AST.SqlAlterStatement, IPgAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable 
    {
        public const string NodeName = "AlterAggregate";
        
        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Alter; // required
        
        public readonly PgKeyword Aggregate; // required
        
        public readonly Miberia.AnsiSql.AST.SqlName Name; // required
        
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar; // required
        
        public readonly PgAggregateSignature AggregateSignature; // required
        
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar; // required
        
        public readonly Miberia.AnsiSql.AST.ISqlAlterStatementAction AlterStatementAction; // required

        public override Miberia.AnsiSql.AST.ElementKind GetElementKind() {
            return Miberia.AnsiSql.AST.ElementKind.Alter;
        }
        
        /// <summary>
        /// Validation runs inside the chained constructor's argument list, so it finishes before
        /// any field is set. MemberValidation either returns true or throws, so the conditional
        /// always passes alter through unchanged. The trailing 0 selects the non-validating
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterAggregate(Miberia.AnsiSql.AST.SqlKeyword alter, PgKeyword aggregate, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlPunctuator lpar, PgAggregateSignature aggregateSignature, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction) 
            : this(MemberValidation(alter, aggregate, name, lpar, aggregateSignature, rpar, alterStatementAction) ? alter : null, aggregate, name, lpar, aggregateSignature, rpar, alterStatementAction, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, PgKeyword aggregate, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlPunctuator lpar, PgAggregateSignature aggregateSignature, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction ) {
            // Members are checked in declaration order and only the first null is reported. For
            // example, if both name and rpar are null, the ArgumentNullException carries the
            // parameter name "Name".
            var faultingMember = alter == null ? "Alter" : aggregate == null ? "Aggregate" : name == null ? "Name" : lpar == null ? "Lpar" : aggregateSignature == null ? "AggregateSignature" : rpar == null ? "Rpar" : alterStatementAction == null ? "AlterStatementAction" : null;
            if (faultingMember != null)
            {
                throw new System.ArgumentNullException( faultingMember, $"{nameof(PgAlterAggregate)} must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the
        /// validating one. The Serializer builds nodes through it, so no null check happens on that
        /// path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAggregate(Miberia.AnsiSql.AST.SqlKeyword alter, PgKeyword aggregate, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlPunctuator lpar, PgAggregateSignature aggregateSignature, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction, int __filler) 
            : base(0) 
        {
            _ = InitToken; // Forces static init
            this.Alter = alter;
            this.Aggregate = aggregate;
            this.Name = name;
            this.Lpar = lpar;
            this.AggregateSignature = aggregateSignature;
            this.Rpar = rpar;
            this.AlterStatementAction = alterStatementAction;
        }
        
        [ExcludeFromCodeCoverage]
        internal PgAlterAggregate(Miberia.AnsiSql.AST.SqlKeyword alter, PgKeyword aggregate, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlPunctuator lpar, PgAggregateSignature aggregateSignature, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction, ref ArtAst.LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(alter, aggregate, name, lpar, aggregateSignature, rpar, alterStatementAction) ? alter : null, aggregate, name, lpar, aggregateSignature, rpar, alterStatementAction)
        {
        }
        
        /// <summary>
        /// This overload carries source location and passes isError false to the base class;
        /// otherwise it assigns the same seven fields as the overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAggregate(ref ArtAst.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, PgKeyword aggregate, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlPunctuator lpar, PgAggregateSignature aggregateSignature, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction) 
            :base(ref locationInfo, false) 
        {
            _ = InitToken; // Forces static init
            this.Alter = alter;
            this.Aggregate = aggregate;
            this.Name = name;
            this.Lpar = lpar;
            this.AggregateSignature = aggregateSignature;
            this.Rpar = rpar;
            this.AlterStatementAction = alterStatementAction;
        }
        
        /// <summary>
        /// No children are assigned here, so all seven fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterAggregate(ref ArtAst.LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) 
        {
            _ = InitToken; // Forces static init
        }
        
        /// <summary>
        /// Builds an error node from raw text with every child field left null.
        /// NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterAggregate(ArtAst.Sequence<ArtAst.PlainAtom> text) 
            : base(text) 
        {
            _ = InitToken; // Forces static init
        }
        
        /// <summary>
        /// Builds an error node from a location only, passing isError true, with all children null.
        /// NodeFactory.CreateErrorNode(ref location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterAggregate(ref ArtAst.LocationInfo locationInfo ) 
            : base(ref locationInfo, true) 
        {
            _ = InitToken; // Forces static init
        }
        
        [ExcludeFromCodeCoverage]
        protected PgAlterAggregate(ArtAst.PlainAtom node) 
            : base(node) 
        {
            _ = InitToken; // Forces static init
        }
        
        /// <summary>
        /// Returns the same type id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return PgConstants.AlterAggregate; }
        }
        
        /// <summary>
        /// Index 0 to 6 follows the field and constructor parameter order, from Alter to
        /// AlterStatementAction. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref ArtAst.Slot slot){
            switch(index){
                case 0:
                    return slot.Fill(this.Alter); // Required
                case 1:
                    return slot.Fill(this.Aggregate); // Required
                case 2:
                    return slot.Fill(this.Name); // Required
                case 3:
                    return slot.Fill(this.Lpar); // Required
                case 4:
                    return slot.Fill(this.AggregateSignature); // Required
                case 5:
                    return slot.Fill(this.Rpar); // Required
                case 6:
                    return slot.Fill(this.AlterStatementAction); // Required
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 7; }
        }
        
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        
        /// <summary>
        /// Declared with new, so it hides the base Factory member and returns a factory typed to
        /// this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new ArtAst.Factory<PgAlterAggregate, PgAlterAggregate.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Error nodes are created from either a location or raw text. CreateBuilder gives an empty
        /// builder for a null node and a builder seeded from the node otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory 
            : ArtAst.Factory<PgAlterAggregate, PgAlterAggregate.Builder>
        {
            protected override PgAlterAggregate CreateErrorNode(ref ArtAst.LocationInfo location ) {
                return new PgAlterAggregate(ref location);
            }

            protected override PgAlterAggregate CreateErrorNode(ArtAst.Sequence<ArtAst.PlainAtom> text) {
                return new PgAlterAggregate(text);
            }
            
            public override PgAlterAggregate.Builder CreateBuilder(PgAlterAggregate node) {
                return node == null ? new PgAlterAggregate.Builder() :
                                      new PgAlterAggregate.Builder(node);
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear a member. Alter,
        /// Aggregate, Lpar and Rpar are always carried over. For example, Copy(name: n2) yields a
        /// node with n2 and the other six children unchanged. TrackCopy then links the new node to
        /// this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterAggregate Copy(Miberia.AnsiSql.AST.SqlName name = null, PgAggregateSignature aggregateSignature = null, Miberia.AnsiSql.AST.ISqlAlterStatementAction alterStatementAction = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var builder = PgEmit.Instance.CreateAlterAggregate(Alter, Aggregate, name ?? Name, Lpar, aggregateSignature ?? AggregateSignature, Rpar, alterStatementAction ?? AlterStatementAction);
            this.TrackCopy(builder, trackerTokenSource);
            return builder;
        }
        
        /// <summary>
        /// Unlike Copy, all seven children go through ctx.Apply, so keyword and punctuator tokens
        /// can be replaced as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override ArtAst.Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateAlterAggregate(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Alter), ctx.Apply<PgKeyword>(this.Aggregate), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Name), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<PgAggregateSignature>(this.AggregateSignature), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar), ctx.Apply<Miberia.AnsiSql.AST.ISqlAlterStatementAction>(this.AlterStatementAction));
        }
        
        [ExcludeFromCodeCoverage]
        public override ArtAst.LanguageServices Services {
            get { return PgLanguageServices.Instance; }
        }
        
        
        
        /// <summary>
        /// Exported as an ISerializerDelegate, so it can be discovered through composition rather
        /// than referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : ArtAst.Compound.CompoundSerializer<PgAlterAggregate> {
            public override long Key { 
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// Returned by Key; changing it changes the key this serializer reports.
            /// </summary>
            private const long uniqueKey = 639276723731375020L;
            
            /// <summary>
            /// The write order must match the read order in CreateObject exactly, because children
            /// are read back by position and cast.
            /// </summary>
            protected override void WriteChildren(PgAlterAggregate node, SerializerContext ctx) {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Alter);
                ctx.Write<PgKeyword>(node.Aggregate);
                ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.Name);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                ctx.Write<PgAggregateSignature>(node.AggregateSignature);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
                ctx.Write<Miberia.AnsiSql.AST.ISqlAlterStatementAction>(node.AlterStatementAction);
            }
            
            /// <summary>
            /// Each ctx.Read result is cast to the type written in the same position. The trailing
            /// 0 picks the protected constructor, so deserialized children are not null-checked.
            /// </summary>
            protected override PgAlterAggregate CreateObject(SerializerContext ctx) {
                return new PgAlterAggregate(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 
                    (PgKeyword)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 
                    (PgAggregateSignature)ctx.Read(), 
                    (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 
                    (Miberia.AnsiSql.AST.ISqlAlterStatementAction)ctx.Read(), 0);
            }
        }
        
        
        /// <summary>
        /// Every constructor reads this field, so the static initializer of this class, and through
        /// it PgLanguageServices.InitToken, has run before any instance is used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = PgLanguageServices.InitToken;

        /// <summary>
        /// Holds only the three replaceable children. Build either copies the origin node or asks
        /// PgEmit to create the fixed tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterAggregate>
        {
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
            BaseBuilder.Member<PgAggregateSignature> aggregateSignature;
            BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlAlterStatementAction> alterStatementAction;
            
            /// <summary>
            /// Without an origin, all three members start unset. With one, they are seeded from the
            /// origin's children.
            /// </summary>
            public Builder(PgAlterAggregate origin = null) : base(origin) {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    aggregateSignature.Value = origin.AggregateSignature;
                    alterStatementAction.Value = origin.AlterStatementAction;
                }
            }

            public override int TypeId => PgConstants.AlterAggregate;

            public Miberia.AnsiSql.AST.SqlName Name {
                get {
                    return name.Value;
                }
                set {
                    // A throw expression rejects null before SetValue runs, so the member is never
                    // set to null through this property.
                    name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Passes the member field by ref, so the builder obtained from the factory is attached
            /// to this builder's Name slot.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder ) where TNode : Miberia.AnsiSql.AST.SqlName {
                name.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot() {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own member rather than a copy.
                return CreateMemberProxy<PgAlterAggregate.Builder, Miberia.AnsiSql.AST.SqlName>(this, static builder => ref builder.name);
            }
            
            public PgAggregateSignature AggregateSignature {
                get {
                    return aggregateSignature.Value;
                }
                set {
                    aggregateSignature.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(AggregateSignature)} value can't be null."), this);
                }
            }
            
            public TBuilder GetAggregateSignatureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgAggregateSignature where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<PgAggregateSignature, TNode, TBuilder>(factory, ref aggregateSignature);
            }
            
            public void SetAggregateSignatureBuilder<TNode>(IAstBuilder<TNode> builder ) where TNode : PgAggregateSignature {
                aggregateSignature.SetBuilder(builder, this);
            }
            
            public MemberProxy<PgAggregateSignature> GetAggregateSignatureSlot() {
                return CreateMemberProxy<PgAlterAggregate.Builder, PgAggregateSignature>(this, static builder => ref builder.aggregateSignature);
            }
            
            public Miberia.AnsiSql.AST.ISqlAlterStatementAction AlterStatementAction {
                get {
                    return alterStatementAction.Value;
                }
                set {
                    alterStatementAction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(AlterStatementAction)} value can't be null."), this);
                }
            }

            public TBuilder GetAlterStatementActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ISqlAlterStatementAction where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<Miberia.AnsiSql.AST.ISqlAlterStatementAction, TNode, TBuilder>(factory, ref alterStatementAction);
            }
            
            public void SetAlterStatementActionBuilder<TNode>(IAstBuilder<TNode> builder ) where TNode : class, Miberia.AnsiSql.AST.ISqlAlterStatementAction {
                alterStatementAction.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.ISqlAlterStatementAction> GetAlterStatementActionSlot() {
                return CreateMemberProxy<PgAlterAggregate.Builder, Miberia.AnsiSql.AST.ISqlAlterStatementAction>(this, static builder => ref builder.alterStatementAction);
            }
            
            /// <summary>
            /// With an origin, Origin.Copy receives the member values, and the copy tracker token
            /// links the result to the origin. Without one, PgEmit creates the node from the three
            /// members plus the builder's Comments.
            /// </summary>
            protected override PgAlterAggregate BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        name.GetValue(), 
                        aggregateSignature.GetValue(), 
                        alterStatementAction.GetValue(), 
                        CopyTrackerToken);
                } else {
                    // Only the no-origin path catches ArgumentNullException; an exception from
                    // Origin.Copy propagates unchanged.
                    try {
                        return PgEmit.Instance.AlterAggregate(
                            name.GetValue(), 
                            aggregateSignature.GetValue(), 
                            alterStatementAction.GetValue(), 
                            Comments);
                    } catch (System.ArgumentNullException ex) {
                        // Converts the null-argument failure into the exception built by
                        // GetMissingMemberException, which is what callers of Build see.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        
    }
}
