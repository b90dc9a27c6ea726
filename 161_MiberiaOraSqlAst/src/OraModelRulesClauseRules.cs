/*
 * Represents one syntax-tree node made of a required keyword, Rules, and three Option-wrapped
 * children, all held in readonly fields. The internal constructors reject a null keyword before
 * delegating to protected constructors that only store the members, while the error constructors
 * leave the members unset. GetSlot and SlotCount expose the four children in a fixed order, and
 * the Serializer writes and reads them in that same order. The nested Builder is seeded from an
 * existing node and produces a new node, through Copy when it has an origin and through
 * OraEmit.Instance.ModelRulesClauseRules when it does not.
 */
#pragma warning disable 1591

namespace Miberia.Ora.Sql.Ast {
    
    
    /// <summary>
    ///  Class OraModelRulesClauseRules
    ///
    ///    [MODEL ... [ RULES ...
    /// ]]
    /// </summary>
    public class OraModelRulesClauseRules : OraCompound {
        
        /// <summary>
        /// Required member: both internal constructors throw ArgumentNullException when it is null.
        /// Copy always carries it over unchanged, so only Replace can swap it.
        /// </summary>
        public readonly OraKeyword Rules;
        
        /// <summary>
        /// Optional member. Slot 1 in GetSlot and the second item in the serialized stream.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraUpdateUpsertAll> UpdateUpsert;

        public readonly Zenletia.Common.AST.Option<OraAutomaticSequentialOrder> AutomaticSequential;

        public readonly Zenletia.Common.AST.Option<OraModelIterateClause> ModelIterateClause;
        public const string NodeName = "ModelRulesClauseRules";
        
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key as this node type's serialization key.
        /// </summary>
        private const long uniqueKey = 639276723780670385L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// before the base constructor runs. The trailing 0 selects the protected overload with the
        /// same member list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModelRulesClauseRules(OraKeyword rules, Zenletia.Common.AST.Option<OraUpdateUpsertAll> updateUpsert, Zenletia.Common.AST.Option<OraAutomaticSequentialOrder> automaticSequential, Zenletia.Common.AST.Option<OraModelIterateClause> modelIterateClause) : 
                this((MemberValidation(rules) ? rules : null), updateUpsert, automaticSequential, modelIterateClause, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword rules) {
            // A parameter name is produced only for a null keyword, and that name is then reported
            // in the exception.
            string @__paramName = (rules == null ? "Rules" : null);
            if ((@__paramName != null)) {
                throw new System.ArgumentNullException(@__paramName, "OraModelRulesClauseRules must not contain null members.");
            }
            // Always returns true when it returns at all, so the callers' conditional always
            // passes rules through and its null branch is never taken.
            return true;
        }

        /// <summary>
        /// Stores the members without any null check. Serializer.CreateObject uses this overload,
        /// so deserialized nodes skip the validation done by the internal constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModelRulesClauseRules(OraKeyword rules, Zenletia.Common.AST.Option<OraUpdateUpsertAll> updateUpsert, Zenletia.Common.AST.Option<OraAutomaticSequentialOrder> automaticSequential, Zenletia.Common.AST.Option<OraModelIterateClause> modelIterateClause, int __filler) : 
                base(0) {
            this.Rules = rules;
            this.UpdateUpsert = updateUpsert;
            this.AutomaticSequential = automaticSequential;
            this.ModelIterateClause = modelIterateClause;
        }
        
        /// <summary>
        /// Same validation as the other internal constructor, but the node also records the given
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModelRulesClauseRules(OraKeyword rules, Zenletia.Common.AST.Option<OraUpdateUpsertAll> updateUpsert, Zenletia.Common.AST.Option<OraAutomaticSequentialOrder> automaticSequential, Zenletia.Common.AST.Option<OraModelIterateClause> modelIterateClause, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(rules) ? rules : null), updateUpsert, automaticSequential, modelIterateClause) {
        }
        
        /// <summary>
        /// The false passed to the base constructor is the same argument that the error
        /// constructors pass as isError, so this builds a normal node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModelRulesClauseRules(ref Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword rules, Zenletia.Common.AST.Option<OraUpdateUpsertAll> updateUpsert, Zenletia.Common.AST.Option<OraAutomaticSequentialOrder> automaticSequential, Zenletia.Common.AST.Option<OraModelIterateClause> modelIterateClause) : 
                base(ref locationInfo, false) {
            this.Rules = rules;
            this.UpdateUpsert = updateUpsert;
            this.AutomaticSequential = automaticSequential;
            this.ModelIterateClause = modelIterateClause;
        }
        
        /// <summary>
        /// Error-node constructor that leaves all four members at their default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModelRulesClauseRules(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Error node built from raw text. NodeFactory.CreateErrorNode(text) calls this
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModelRulesClauseRules(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }

        /// <summary>
        /// Error node with a location: it passes isError as true and assigns no members.
        /// NodeFactory.CreateErrorNode(location) calls this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModelRulesClauseRules(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModelRulesClauseRules(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, which ties the node and its builder to one
        /// type id.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.ModelRulesClauseRules;
            }
        }

        /// <summary>
        /// Index 0 fills the slot directly from Rules, while indexes 1 to 3 let each Option fill
        /// the slot itself, which covers the empty case. Any other index, for example 4 or -1,
        /// throws ArgumentException, matching SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Rules);
                case 1:
                    return this.UpdateUpsert.Fill(ref slot);
                case 2:
                    return this.AutomaticSequential.Fill(ref slot);
                case 3:
                    return this.ModelIterateClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must stay equal to the number of cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        
        /// <summary>
        /// Creates the shared NodeFactory on first access and returns the same instance on later
        /// calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModelRulesClauseRules, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// A null argument keeps the current value, while a supplied Option, even an empty one,
        /// replaces it. For example, Copy(automaticSequential: x) keeps UpdateUpsert and
        /// ModelIterateClause and swaps only AutomaticSequential. The new node comes from
        /// OraEmit.Instance.CreateModelRulesClauseRules and is then linked to this node through
        /// TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraModelRulesClauseRules Copy(Zenletia.Common.AST.Option<OraUpdateUpsertAll>? updateUpsert = null, Zenletia.Common.AST.Option<OraAutomaticSequentialOrder>? automaticSequential = null, Zenletia.Common.AST.Option<OraModelIterateClause>? modelIterateClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            OraModelRulesClauseRules copyNode = OraEmit.Instance.CreateModelRulesClauseRules(this.Rules, (updateUpsert.HasValue ? updateUpsert.Value : this.UpdateUpsert), (automaticSequential.HasValue ? automaticSequential.Value : this.AutomaticSequential), (modelIterateClause.HasValue ? modelIterateClause.Value : this.ModelIterateClause));
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Runs the replacer context over all four members in slot order, Rules included, and
            // rebuilds the node through the same emit method that Copy uses.
            return OraEmit.Instance.CreateModelRulesClauseRules(ctx.Apply<OraKeyword>(this.Rules), ctx.Apply<OraUpdateUpsertAll>(this.UpdateUpsert), ctx.Apply<OraAutomaticSequentialOrder>(this.AutomaticSequential), ctx.Apply<OraModelIterateClause>(this.ModelIterateClause));
        }
        
        /// <summary>
        ///  Class NodeFactory
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModelRulesClauseRules, Builder> {
            
            /// <summary>
            /// Error node for a location, built through the constructor that marks the node as an
            /// error.
            /// </summary>
            protected override OraModelRulesClauseRules CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new OraModelRulesClauseRules(ref location);
            }
            
            protected override OraModelRulesClauseRules CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new OraModelRulesClauseRules(text);
            }
            
            /// <summary>
            /// Returns a Builder seeded with the node's present optional values and with the node
            /// itself as its origin.
            /// </summary>
            public override Builder CreateBuilder(OraModelRulesClauseRules node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        ///  Class Serializer
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModelRulesClauseRules> {

            /// <summary>
            /// Returns uniqueKey, the key this serializer registers for this node type.
            /// </summary>
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order is Rules, UpdateUpsert, AutomaticSequential, then
            /// ModelIterateClause. CreateObject reads positionally, so a change in one method must
            /// be matched in the other.
            /// </summary>
            protected override void WriteChildren(OraModelRulesClauseRules node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Rules);
                node.UpdateUpsert.Serialize(ctx);
                node.AutomaticSequential.Serialize(ctx);
                node.ModelIterateClause.Serialize(ctx);
            }

            protected override OraModelRulesClauseRules CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Reads the items back in write order, and the first item is cast to OraKeyword,
                // so any other type there fails the cast. The filler overload is used, so no null
                // check is applied on this path.
                return new OraModelRulesClauseRules(((OraKeyword)(ctx.Read())), Zenletia.Common.AST.Option<OraUpdateUpsertAll>.Read(ctx), Zenletia.Common.AST.Option<OraAutomaticSequentialOrder>.Read(ctx), Zenletia.Common.AST.Option<OraModelIterateClause>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        ///  Class Builder
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModelRulesClauseRules> {
            
            /// <summary>
            /// Each Member can hold either a plain value or a nested builder, and BuildImpl prefers
            /// the nested builder's output.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OraUpdateUpsertAll> updateUpsert;
            
            private Zenletia.Common.AST.BaseBuilder.Member<OraAutomaticSequentialOrder> automaticSequential;
            
            private Zenletia.Common.AST.BaseBuilder.Member<OraModelIterateClause> modelIterateClause;
            
            /// <summary>
            /// Copies only the options that have a value. Rules gets no builder field: with an
            /// origin, Copy keeps the origin's keyword, and without one, the emit call receives no
            /// keyword argument.
            /// </summary>
            public Builder(OraModelRulesClauseRules origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    if (origin.UpdateUpsert.HasValue) {
                        this.updateUpsert.Value = origin.UpdateUpsert.Value;
                    }
                    if (origin.AutomaticSequential.HasValue) {
                        this.automaticSequential.Value = origin.AutomaticSequential.Value;
                    }
                    if (origin.ModelIterateClause.HasValue) {
                        this.modelIterateClause.Value = origin.ModelIterateClause.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return OraConstants.ModelRulesClauseRules;
                }
            }
            
            public OraUpdateUpsertAll UpdateUpsert {
                get {
                    return this.updateUpsert.Value;
                }
                set {
                    // Passes this builder along with the value so that the member is recorded
                    // against its owning builder.
                    this.updateUpsert.SetValue(value, this);
                }
            }
            
            public TBuilder GetUpdateUpsertBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraUpdateUpsertAll where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the field by reference so that GetBuilder can store the nested builder it
                // obtains from the factory into this member.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraUpdateUpsertAll, TNode, TBuilder>(factory, ref this.updateUpsert);
            }

            public void SetUpdateUpsertBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraUpdateUpsertAll {
                // Stores the builder in the member, so BuildImpl builds it later and its result
                // takes precedence over a plain value.
                this.updateUpsert.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraUpdateUpsertAll>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<OraUpdateUpsertAll> GetUpdateUpsertSlot() {
                // The ref-returning lambda gives the proxy direct access to this builder's field
                // rather than a copy of the struct.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraUpdateUpsertAll>(this, (Builder builder) => ref builder.updateUpsert);
            }

            public OraAutomaticSequentialOrder AutomaticSequential {
                get {
                    return this.automaticSequential.Value;
                }
                set {
                    // Same owner-aware setter as UpdateUpsert.
                    this.automaticSequential.SetValue(value, this);
                }
            }
            
            public TBuilder GetAutomaticSequentialBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAutomaticSequentialOrder where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the field by reference so the nested builder obtained from the factory is
                // stored in this member.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraAutomaticSequentialOrder, TNode, TBuilder>(factory, ref this.automaticSequential);
            }

            public void SetAutomaticSequentialBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraAutomaticSequentialOrder {
                this.automaticSequential.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraAutomaticSequentialOrder>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<OraAutomaticSequentialOrder> GetAutomaticSequentialSlot() {
                // Proxy over the builder's own automaticSequential field through a ref return.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraAutomaticSequentialOrder>(this, (Builder builder) => ref builder.automaticSequential);
            }
            
            public OraModelIterateClause ModelIterateClause {
                get {
                    return this.modelIterateClause.Value;
                }
                set {
                    // Same owner-aware setter as UpdateUpsert.
                    this.modelIterateClause.SetValue(value, this);
                }
            }
            
            public TBuilder GetModelIterateClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraModelIterateClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the field by reference so the nested builder obtained from the factory is
                // stored in this member.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<OraModelIterateClause, TNode, TBuilder>(factory, ref this.modelIterateClause);
            }

            public void SetModelIterateClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraModelIterateClause {
                this.modelIterateClause.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraModelIterateClause>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<OraModelIterateClause> GetModelIterateClauseSlot() {
                // Proxy over the builder's own modelIterateClause field through a ref return.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraModelIterateClause>(this, (Builder builder) => ref builder.modelIterateClause);
            }
            
            /// <summary>
            /// For each member, the value used is the nested builder's Build() result if that is
            /// non-null, and otherwise the stored Value. With an origin, every option is wrapped by
            /// Option.New and passed explicitly, so all three replace the origin's values, while
            /// Rules and the copy tracker token carry over. Without an origin, the values and the
            /// comments go to the emit method instead.
            /// </summary>
            protected override OraModelRulesClauseRules BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New<OraUpdateUpsertAll>(((Zenletia.Common.AST.IBuilder<OraUpdateUpsertAll>)(this.updateUpsert.Builder))?.Build() ?? this.updateUpsert.Value), Zenletia.Common.AST.Option.New<OraAutomaticSequentialOrder>(((Zenletia.Common.AST.IBuilder<OraAutomaticSequentialOrder>)(this.automaticSequential.Builder))?.Build() ?? this.automaticSequential.Value), Zenletia.Common.AST.Option.New<OraModelIterateClause>(((Zenletia.Common.AST.IBuilder<OraModelIterateClause>)(this.modelIterateClause.Builder))?.Build() ?? this.modelIterateClause.Value), this.CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.ModelRulesClauseRules(((Zenletia.Common.AST.IBuilder<OraUpdateUpsertAll>)(this.updateUpsert.Builder))?.Build() ?? this.updateUpsert.Value, ((Zenletia.Common.AST.IBuilder<OraAutomaticSequentialOrder>)(this.automaticSequential.Builder))?.Build() ?? this.automaticSequential.Value, ((Zenletia.Common.AST.IBuilder<OraModelIterateClause>)(this.modelIterateClause.Builder))?.Build() ?? this.modelIterateClause.Value, this.Comments);
                }
                catch (System.ArgumentNullException exception) {
                    // Converts a null-argument failure from the emit call into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
