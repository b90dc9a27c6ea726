namespace Miberia.T12Data.Script.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using SnowFlake.Common.Script.Ast;
    using System.ComponentModel.Composition;
    using static Zenletia.Common.AST.Emit;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    /// Represents a %TdsTptDefineJob node.
    /// </summary>
    public class TdsTptDefineJob : TdsStat, ITptAst
    {
        /// <summary>
        /// The <see cref="TdsTptSetJobVariableSequence" /> child.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence> SetJobVariableSeq;
        
        /// <summary>
        /// The <see cref="TdsTptUsingCharacter" /> child.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdsTptUsingCharacter> UsingCharacter;
        
        /// <summary>
        /// The 'DEFINE' %KeywordProduction.
        /// </summary>
        public readonly TdsKeyword Define;
        
        /// <summary>
        /// The 'JOB' %KeywordProduction.
        /// </summary>
        public readonly TdsKeyword Job;
        
        /// <summary>
        /// The <see cref="TdsSingleAccess" /> child.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdsSingleAccess> JobName;
        
        /// <summary>
        /// The <see cref="TdsTptDescription" /> child.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TdsTptDescription> Description;
        
        /// <summary>
        /// The '(' %PunctuatorProduction.
        /// </summary>
        public readonly TdsPunctuator Lpar;
        
        /// <summary>
        /// The sequence of <see cref="TdsTptSchemaOrOperator" /> children.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> SchemaOperatorSeq;
        
        /// <summary>
        /// The <see cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" /> child choice.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> ApplyOrStepSequence;
        
        /// <summary>
        /// The ')' %PunctuatorProduction.
        /// </summary>
        public readonly TdsPunctuator Rpar;
        
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = @"TptDefineJob";
        
        /// <summary>
        /// The factory.
        /// </summary>
        private static new NodeFactory factory;
        
        /// <summary>
        /// Data about object structure.
        /// </summary>
        private const long uniqueKey = 639276723739160958L;
        
        /// <summary>
        /// Checks that the required members are not null.
        /// </summary>
        /// <param name="define">The 'DEFINE' %KeywordProduction.</param>
        /// <param name="job">The 'JOB' %KeywordProduction.</param>
        /// <param name="lpar">The '(' %PunctuatorProduction.</param>
        /// <param name="schemaOperatorSeq">
        /// The sequence of <see cref="TdsTptSchemaOrOperator" /> children.
        /// </param>
        /// <param name="applyOrStepSequence">
        /// The <see cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" /> child choice.
        /// </param>
        /// <param name="rpar">The ')' %PunctuatorProduction.</param>
        /// <returns>True when all required members are present.</returns>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsKeyword define, TdsKeyword job, TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar)
        {
            // The required members are checked in declaration order and the first null one names
            // the exception, so a node missing both Lpar and Rpar reports only Lpar. Optional
            // members are never checked, and for the choice only the chosen value is tested, not
            // the choice itself.
            string missing = define == null ? @"Define" : job == null ? @"Job" : lpar == null ? @"Lpar" : schemaOperatorSeq == null ? @"SchemaOperatorSeq" : applyOrStepSequence.Value == null ? @"ApplyOrStepSequence" : rpar == null ? @"Rpar" : null;
            if ((missing != null))
            {
                // The parameter name carries the member name, which lets callers tell which child
                // was missing without parsing the message.
                throw new System.ArgumentNullException(missing, @"TdsTptDefineJob must not contain null members.");
            }
            // Returns true rather than void so the check can be used inside an expression; a false
            // result never occurs because a failure always throws.
            return true;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class
        /// without constraints checks.
        /// </summary>
        /// <param name="setJobVariableSeq">
        /// The <see cref="TdsTptSetJobVariableSequence" /> child.
        /// </param>
        /// <param name="usingCharacter">
        /// The <see cref="TdsTptUsingCharacter" /> child.
        /// </param>
        /// <param name="define">The 'DEFINE' %KeywordProduction.</param>
        /// <param name="job">The 'JOB' %KeywordProduction.</param>
        /// <param name="jobName">The <see cref="TdsSingleAccess" /> child.</param>
        /// <param name="description">
        /// The <see cref="TdsTptDescription" /> child.
        /// </param>
        /// <param name="lpar">The '(' %PunctuatorProduction.</param>
        /// <param name="schemaOperatorSeq">
        /// The sequence of <see cref="TdsTptSchemaOrOperator" /> children.
        /// </param>
        /// <param name="applyOrStepSequence">
        /// The <see cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" /> child choice.
        /// </param>
        /// <param name="rpar">The ')' %PunctuatorProduction.</param>
        [ExcludeFromCodeCoverage]
        internal TdsTptDefineJob(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence> setJobVariableSeq, Zenletia.Common.AST.Option<TdsTptUsingCharacter> usingCharacter, TdsKeyword define, TdsKeyword job, Zenletia.Common.AST.Option<TdsSingleAccess> jobName, Zenletia.Common.AST.Option<TdsTptDescription> description, TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar) : this(MemberValidation(define, job, lpar, schemaOperatorSeq, applyOrStepSequence, rpar) ? setJobVariableSeq : default, usingCharacter, define, job, jobName, description, lpar, schemaOperatorSeq, applyOrStepSequence, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsTptDefineJob(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence> setJobVariableSeq, Zenletia.Common.AST.Option<TdsTptUsingCharacter> usingCharacter, TdsKeyword define, TdsKeyword job, Zenletia.Common.AST.Option<TdsSingleAccess> jobName, Zenletia.Common.AST.Option<TdsTptDescription> description, TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(define, job, lpar, schemaOperatorSeq, applyOrStepSequence, rpar) ? setJobVariableSeq : default, usingCharacter, define, job, jobName, description, lpar, schemaOperatorSeq, applyOrStepSequence, rpar) { }

        [ExcludeFromCodeCoverage()]
        protected TdsTptDefineJob(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence> setJobVariableSeq, Zenletia.Common.AST.Option<TdsTptUsingCharacter> usingCharacter, TdsKeyword define, TdsKeyword job, Zenletia.Common.AST.Option<TdsSingleAccess> jobName, Zenletia.Common.AST.Option<TdsTptDescription> description, TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar, int __filler)
                : 
                    base(0)
        {
            // This constructor skips MemberValidation, so every child, required or not, is stored
            // exactly as given, including null. It is used by deserialization, where the stored
            // tree is taken as already valid.
            this.SetJobVariableSeq = setJobVariableSeq;
            this.UsingCharacter = usingCharacter;
            this.Define = define;
            this.Job = job;
            this.JobName = jobName;
            this.Description = description;
            this.Lpar = lpar;
            this.SchemaOperatorSeq = schemaOperatorSeq;
            this.ApplyOrStepSequence = applyOrStepSequence;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="setJobVariableSeq">
        /// The <see cref="TdsTptSetJobVariableSequence" /> child.
        /// </param>
        /// <param name="usingCharacter">
        /// The <see cref="TdsTptUsingCharacter" /> child.
        /// </param>
        /// <param name="define">The 'DEFINE' %KeywordProduction.</param>
        /// <param name="job">The 'JOB' %KeywordProduction.</param>
        /// <param name="jobName">The <see cref="TdsSingleAccess" /> child.</param>
        /// <param name="description">
        /// The <see cref="TdsTptDescription" /> child.
        /// </param>
        /// <param name="lpar">The '(' %PunctuatorProduction.</param>
        /// <param name="schemaOperatorSeq">
        /// The sequence of <see cref="TdsTptSchemaOrOperator" /> children.
        /// </param>
        /// <param name="applyOrStepSequence">
        /// The <see cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" /> child choice.
        /// </param>
        /// <param name="rpar">The ')' %PunctuatorProduction.</param>
        [ExcludeFromCodeCoverage()]
        protected TdsTptDefineJob(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence> setJobVariableSeq, Zenletia.Common.AST.Option<TdsTptUsingCharacter> usingCharacter, TdsKeyword define, TdsKeyword job, Zenletia.Common.AST.Option<TdsSingleAccess> jobName, Zenletia.Common.AST.Option<TdsTptDescription> description, TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq, Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence, TdsPunctuator rpar)
                : 
                    base(ref locationInfo, false)
        {
            // No null checks happen here either; validation is left to whoever calls this
            // constructor.
            this.SetJobVariableSeq = setJobVariableSeq;
            this.UsingCharacter = usingCharacter;
            this.Define = define;
            this.Job = job;
            this.JobName = jobName;
            this.Description = description;
            this.Lpar = lpar;
            this.SchemaOperatorSeq = schemaOperatorSeq;
            this.ApplyOrStepSequence = applyOrStepSequence;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">Whether this node is an error.</param>
        [ExcludeFromCodeCoverage()]
        protected TdsTptDefineJob(ref LocationInfo locationInfo, bool isError)
                : 
                    base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class.
        /// </summary>
        /// <param name="text">The plain text of an error node.</param>
        [ExcludeFromCodeCoverage()]
        protected internal TdsTptDefineJob(Sequence<PlainAtom> text)
                : 
                    base(text)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage()]
        protected internal TdsTptDefineJob(ref LocationInfo locationInfo)
                : 
                    base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptDefineJob" /> class.
        /// </summary>
        /// <param name="node">The node this node is a replacement to.</param>
        [ExcludeFromCodeCoverage()]
        protected TdsTptDefineJob(PlainAtom node)
                : 
                    base(node)
        {
        }
        
        /// <summary>
        /// Gets the type id of this instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                // The type id must match the one the Builder reports in TypeId, so built and
                // parsed nodes are recognised as the same kind.
                return TdsConstants.TptDefineJob;
            }
        }
        
        /// <summary>
        /// Fills a Slot structure (usually from the stack) with the node's contents.
        /// Updates the 'index' accordingly.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>The updated index.</returns>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order, from the optional job variables at 0 to the
            // closing parenthesis at 9. The same order is used by WriteChildren and CreateObject,
            // so reordering one without the others breaks traversal or round trips.
            switch (index)
            {
                case 0:
                    // Optional children fill the slot through the Option itself, which handles the
                    // absent case; required tokens are passed straight to slot.Fill.
                    return this.SetJobVariableSeq.Fill(ref slot);
                case 1:
                    return this.UsingCharacter.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Define);
                case 3:
                    return slot.Fill(this.Job);
                case 4:
                    return this.JobName.Fill(ref slot);
                case 5:
                    return this.Description.Fill(ref slot);
                case 6:
                    return slot.Fill(this.Lpar);
                case 7:
                    return this.SchemaOperatorSeq.Fill(ref slot);
                case 8:
                    return this.ApplyOrStepSequence.Fill(ref slot);
                case 9:
                    return slot.Fill(this.Rpar);
                default:
                    // Any index from 10 up, or a negative one, throws; valid indexes are 0 through
                    // SlotCount minus one.
                    throw new System.ArgumentException(@"Index out of bounds");
            }
        }
        
        /// <summary>
        /// Gets the number of slots of the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot; adding a child means updating both.
                return 10;
            }
        }
        
        /// <summary>
        /// Gets the node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static new Zenletia.Common.AST.Factory<TdsTptDefineJob, Builder> Factory
        {
            get
            {
                // The factory is created lazily on first use. Two threads arriving together may
                // each create one, and the last assignment wins, which does no harm because the
                // factory keeps no state.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Creates a deep copy of this instance. Copy some of this instance's members
        /// if specified.
        /// </summary>
        /// <param name="setJobVariableSeq">
        /// <see cref="TdsTptSetJobVariableSequence" /> child.
        /// </param>
        /// <param name="usingCharacter">
        /// <see cref="TdsTptUsingCharacter" /> child.
        /// </param>
        /// <param name="jobName">
        /// <see cref="TdsSingleAccess" /> child.
        /// </param>
        /// <param name="description">
        /// <see cref="TdsTptDescription" /> child.
        /// </param>
        /// <param name="schemaOperatorSeq">
        /// The <see cref="TdsTptSchemaOrOperator" /> children sequence.
        /// </param>
        /// <param name="applyOrStepSequence">
        /// <see cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" /> child choice.
        /// </param>
        /// <param name="trackerTokenSource">Tracker token source.</param>
        /// <returns>
        /// A copy of this instance, 
        /// with possibly updated members, according to the provided parameters. 
        /// The copy is marked as "copy" or "new" 
        /// in the context of "tracked" node instances.
        /// </returns>
        [ExcludeFromCodeCoverage()]
        public new TdsTptDefineJob Copy(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence>? setJobVariableSeq = default(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence>?), Zenletia.Common.AST.Option<TdsTptUsingCharacter>? usingCharacter = default(Zenletia.Common.AST.Option<TdsTptUsingCharacter>?), Zenletia.Common.AST.Option<TdsSingleAccess>? jobName = default(Zenletia.Common.AST.Option<TdsSingleAccess>?), Zenletia.Common.AST.Option<TdsTptDescription>? description = default(Zenletia.Common.AST.Option<TdsTptDescription>?), Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq = default(Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator>), Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence = default(Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Each optional argument replaces the current child only when it has a value, so
            // passing an Option that holds no node clears that child while leaving the argument
            // out keeps it. A null sequence and an empty choice also mean keep the current one.
            // The keywords and parentheses are always taken from this node and cannot be changed
            // through Copy.
            TdsTptDefineJob node = TdsEmit.Instance.CreateTptDefineJob(setJobVariableSeq.HasValue ? setJobVariableSeq.Value : this.SetJobVariableSeq, usingCharacter.HasValue ? usingCharacter.Value : this.UsingCharacter, this.Define, this.Job, jobName.HasValue ? jobName.Value : this.JobName, description.HasValue ? description.Value : this.Description, this.Lpar, schemaOperatorSeq ?? this.SchemaOperatorSeq, applyOrStepSequence.Kind == ChoiceKind.Empty ? this.ApplyOrStepSequence : applyOrStepSequence, this.Rpar);
            // Records the new node as a copy of this one, so tracked-node logic can relate the
            // two.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Custom copy method (for tracking)
        /// Replaces selected nodes.
        /// </summary>
        /// <param name="ctx">The current copy context.</param>
        /// <returns>A copy of this instance with selected nodes replaced.</returns>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, tokens included, goes through the replacer, so any of them may be
            // swapped; the result is emitted as a new node rather than changing this one.
            return TdsEmit.Instance.CreateTptDefineJob(ctx.Apply<TdsTptSetJobVariableSequence>(this.SetJobVariableSeq), ctx.Apply<TdsTptUsingCharacter>(this.UsingCharacter), ctx.Apply<TdsKeyword>(this.Define), ctx.Apply<TdsKeyword>(this.Job), ctx.Apply<TdsSingleAccess>(this.JobName), ctx.Apply<TdsTptDescription>(this.Description), ctx.Apply<TdsPunctuator>(this.Lpar), ctx.Apply<TdsTptSchemaOrOperator>(this.SchemaOperatorSeq), ctx.Apply<TdsTptApplyStatement, TdsTptStepSequence>(this.ApplyOrStepSequence), ctx.Apply<TdsPunctuator>(this.Rpar));
        }
        
        /// <summary>
        /// The node's factory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptDefineJob, Builder>
        {
            /// <summary>
            /// Creates an error instance of T.
            /// </summary>
            /// <param name="location">Location information.</param>
            /// <returns>An instance of T representing the error.</returns>
            protected override TdsTptDefineJob CreateErrorNode(ref LocationInfo location)
            {
                // An error node built from a location only carries no children; all child fields
                // stay at their defaults.
                return new TdsTptDefineJob(ref location);
            }
            
            /// <summary>
            /// Creates an error instance of T.
            /// </summary>
            /// <param name="text">Location information.</param>
            /// <returns>An instance of T representing the error.</returns>
            protected override TdsTptDefineJob CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node built from plain text keeps the raw atoms and also has no children
                // set.
                return new TdsTptDefineJob(text);
            }
            
            /// <summary>
            /// Creates a builder.
            /// </summary>
            /// <param name="node">The original node.</param>
            /// <returns>A builder.</returns>
            public override Builder CreateBuilder(TdsTptDefineJob node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Serializer for %TdsTptDefineJob instances.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage()]
        internal class Serializer : CompoundSerializer<TdsTptDefineJob>
        {
            /// <summary>
            /// Gets the unique key for this object.
            /// </summary>
            public override long Key
            {
                get
                {
                    // The key identifies this node's layout in serialized data; changing it makes
                    // data written earlier unreadable as this type.
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Serializes children of the provided node.
            /// </summary>
            /// <param name="node">The node whose children we serialize.</param>
            /// <param name="ctx">The serialization context.</param>
            protected override void WriteChildren(TdsTptDefineJob node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, because the
                // stream holds no member names.
                node.SetJobVariableSeq.Serialize(ctx);
                node.UsingCharacter.Serialize(ctx);
                ctx.Write(node.Define);
                ctx.Write(node.Job);
                node.JobName.Serialize(ctx);
                node.Description.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.SchemaOperatorSeq.Serialize(ctx);
                node.ApplyOrStepSequence.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// Creates and returns an object. Initializes children.
            /// </summary>
            /// <param name="ctx">The serialization context.</param>
            /// <returns>An object. Children initialized.</returns>
            protected override TdsTptDefineJob CreateObject(SerializerContext ctx)
            {
                // Reads children in the same order WriteChildren wrote them. The trailing 0
                // selects the constructor that skips null checks and location info.
                return new TdsTptDefineJob(Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence>.Read(ctx), Zenletia.Common.AST.Option<TdsTptUsingCharacter>.Read(ctx), ((TdsKeyword)(ctx.Read())), ((TdsKeyword)(ctx.Read())), Zenletia.Common.AST.Option<TdsSingleAccess>.Read(ctx), Zenletia.Common.AST.Option<TdsTptDescription>.Read(ctx), ((TdsPunctuator)(ctx.Read())), Sequence<TdsTptSchemaOrOperator>.Read(ctx), Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence>.Read(ctx), ((TdsPunctuator)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// <see cref="TdsTptDefineJob" /> compound builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptDefineJob>
        {
            /// <summary>
            /// Member variables.
            /// </summary>
            private Member<TdsTptSetJobVariableSequence> setJobVariableSeq;
            private Member<TdsTptUsingCharacter> usingCharacter;
            private Member<TdsSingleAccess> jobName;
            private Member<TdsTptDescription> description;
            /// <summary>
            /// Sequence children.
            /// </summary>
            private Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq;
            private SequenceBuilder<TdsTptSchemaOrOperator> schemaOperatorSeqBuilder;
            /// <summary>
            /// Choice children.
            /// </summary>
            private Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence;
            /// <summary>
            /// Choice children builders.
            /// </summary>
            private ChoiceBuilder<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequenceBuilder;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder" /> class.
            /// </summary>
            /// <param name="origin">
            /// <see cref="TdsTptDefineJob" /> to initialize the builder with.
            /// </param>
            public Builder(TdsTptDefineJob origin = default(TdsTptDefineJob))
                    : 
                        base(origin)
            {
                // Without an origin the builder starts empty and BuildImpl emits a brand-new node
                // instead of copying one.
                if ((origin != null))
                {
                    // Only optional children that are present are loaded, so an absent one stays
                    // unset in the builder.
                    if (origin.SetJobVariableSeq.HasValue)
                    {
                        this.setJobVariableSeq.Value =  origin.SetJobVariableSeq.Value;
                    }
                    if (origin.UsingCharacter.HasValue)
                    {
                        this.usingCharacter.Value =  origin.UsingCharacter.Value;
                    }
                    if (origin.JobName.HasValue)
                    {
                        this.jobName.Value =  origin.JobName.Value;
                    }
                    if (origin.Description.HasValue)
                    {
                        this.description.Value =  origin.Description.Value;
                    }
                    // The sequence and the choice are taken as they are, with no child builders
                    // created until one is asked for.
                    this.schemaOperatorSeq = origin.SchemaOperatorSeq;
                    this.applyOrStepSequence = origin.ApplyOrStepSequence;
                }
            }
            
            /// <summary>
            /// Gets a type id of the built object.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TdsConstants.TptDefineJob;
                }
            }
            
            /// <summary>
            /// Gets or sets the SetJobVariableSeq (%TdsTptSetJobVariableSequence) node.
            /// </summary>
            public TdsTptSetJobVariableSequence SetJobVariableSeq
            {
                get
                {
                    return setJobVariableSeq.Value;
                }
                set
                {
                    this.setJobVariableSeq.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Sets and returns an instance of the subtype of TdsTptSetJobVariableSequence as 
            /// <see cref="TdsTptSetJobVariableSequence" /> child builder.
            /// </summary>
            /// <param name="factory">TdsTptSetJobVariableSequence node builder factory.</param>
            /// <typeparam name="TNode">
            /// TdsTptSetJobVariableSequence node type.
            /// </typeparam>
            /// <typeparam name="TBuilder">Child builder type.</typeparam>
            /// <returns>Child builder.</returns>
            public TBuilder GetSetJobVariableSeqBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where
                    TNode : TdsTptSetJobVariableSequence
                where
                    TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptSetJobVariableSequence, TNode, TBuilder>(factory, ref this.setJobVariableSeq);
            }
            /// <summary>
            /// Sets and returns an instance of <see cref="TdsTptSetJobVariableSequence" />
            /// as <see cref="TdsTptSetJobVariableSequence" /> child builder.
            /// </summary>
            /// <returns>Child builder.</returns>
            public TdsTptSetJobVariableSequence.Builder GetSetJobVariableSeqBuilder()
            {
                return this.GetSetJobVariableSeqBuilder(TdsTptSetJobVariableSequence.Factory);
            }
            
            /// <summary>
            /// Sets <see cref="TdsTptSetJobVariableSequence" /> child builder.
            /// </summary>
            /// <param name="builder">Child builder.</param>
            /// <typeparam name="TNode">
            /// TdsTptSetJobVariableSequence node type.
            /// </typeparam>
            public void SetSetJobVariableSeqBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptSetJobVariableSequence
            {
                this.setJobVariableSeq.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a persitent slot proxy holding SetJobVariableSeq node.
            /// </summary>
            /// <returns>The proxified (SetJobVariableSeq) node.</returns>
            public MemberProxy<TdsTptSetJobVariableSequence> GetSetJobVariableSeqSlot()
            {
                return CreateMemberProxy<Builder, TdsTptSetJobVariableSequence>(this, static (builder) => ref builder.setJobVariableSeq);
            }
            
            /// <summary>
            /// Gets or sets the UsingCharacter (%TdsTptUsingCharacter) node.
            /// </summary>
            public TdsTptUsingCharacter UsingCharacter
            {
                get
                {
                    return usingCharacter.Value;
                }
                set
                {
                    this.usingCharacter.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Sets and returns an instance of the subtype of TdsTptUsingCharacter as 
            /// <see cref="TdsTptUsingCharacter" /> child builder.
            /// </summary>
            /// <param name="factory">TdsTptUsingCharacter node builder factory.</param>
            /// <typeparam name="TNode">
            /// TdsTptUsingCharacter node type.
            /// </typeparam>
            /// <typeparam name="TBuilder">Child builder type.</typeparam>
            /// <returns>Child builder.</returns>
            public TBuilder GetUsingCharacterBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where
                    TNode : TdsTptUsingCharacter
                where
                    TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptUsingCharacter, TNode, TBuilder>(factory, ref this.usingCharacter);
            }
            /// <summary>
            /// Sets and returns an instance of <see cref="TdsTptUsingCharacter" />
            /// as <see cref="TdsTptUsingCharacter" /> child builder.
            /// </summary>
            /// <returns>Child builder.</returns>
            public TdsTptUsingCharacter.Builder GetUsingCharacterBuilder()
            {
                return this.GetUsingCharacterBuilder(TdsTptUsingCharacter.Factory);
            }
            
            /// <summary>
            /// Sets <see cref="TdsTptUsingCharacter" /> child builder.
            /// </summary>
            /// <param name="builder">Child builder.</param>
            /// <typeparam name="TNode">
            /// TdsTptUsingCharacter node type.
            /// </typeparam>
            public void SetUsingCharacterBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptUsingCharacter
            {
                this.usingCharacter.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a persitent slot proxy holding UsingCharacter node.
            /// </summary>
            /// <returns>The proxified (UsingCharacter) node.</returns>
            public MemberProxy<TdsTptUsingCharacter> GetUsingCharacterSlot()
            {
                return CreateMemberProxy<Builder, TdsTptUsingCharacter>(this, static (builder) => ref builder.usingCharacter);
            }
            
            /// <summary>
            /// Gets or sets the JobName (%TdsSingleAccess) node.
            /// </summary>
            public TdsSingleAccess JobName
            {
                get
                {
                    return jobName.Value;
                }
                set
                {
                    this.jobName.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Sets and returns an instance of the subtype of TdsSingleAccess as 
            /// <see cref="TdsSingleAccess" /> child builder.
            /// </summary>
            /// <param name="factory">TdsSingleAccess node builder factory.</param>
            /// <typeparam name="TNode">TdsSingleAccess node type.
            /// </typeparam>
            /// <typeparam name="TBuilder">Child builder type.</typeparam>
            /// <returns>Child builder.</returns>
            public TBuilder GetJobNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where
                    TNode : TdsSingleAccess
                where
                    TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref this.jobName);
            }
            
            /// <summary>
            /// Sets <see cref="TdsSingleAccess" /> child builder.
            /// </summary>
            /// <param name="builder">Child builder.</param>
            /// <typeparam name="TNode">TdsSingleAccess node type.
            /// </typeparam>
            public void SetJobNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsSingleAccess
            {
                this.jobName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a persitent slot proxy holding JobName node.
            /// </summary>
            /// <returns>The proxified (JobName) node.</returns>
            public MemberProxy<TdsSingleAccess> GetJobNameSlot()
            {
                return CreateMemberProxy<Builder, TdsSingleAccess>(this, static (builder) => ref builder.jobName);
            }
            
            /// <summary>
            /// Gets or sets the Description (%TdsTptDescription) node.
            /// </summary>
            public TdsTptDescription Description
            {
                get
                {
                    return description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Sets and returns an instance of the subtype of TdsTptDescription as 
            /// <see cref="TdsTptDescription" /> child builder.
            /// </summary>
            /// <param name="factory">TdsTptDescription node builder factory.</param>
            /// <typeparam name="TNode">TdsTptDescription node type.
            /// </typeparam>
            /// <typeparam name="TBuilder">Child builder type.</typeparam>
            /// <returns>Child builder.</returns>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where
                    TNode : TdsTptDescription
                where
                    TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptDescription, TNode, TBuilder>(factory, ref this.description);
            }
            
            /// <summary>
            /// Sets <see cref="TdsTptDescription" /> child builder.
            /// </summary>
            /// <param name="builder">Child builder.</param>
            /// <typeparam name="TNode">TdsTptDescription node type.
            /// </typeparam>
            public void SetDescriptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdsTptDescription
            {
                this.description.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a persitent slot proxy holding Description node.
            /// </summary>
            /// <returns>The proxified (Description) node.</returns>
            public MemberProxy<TdsTptDescription> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, TdsTptDescription>(this, static (builder) => ref builder.description);
            }
            
            /// <summary>
            /// Gets a builder for a sequence of <see cref="TdsTptSchemaOrOperator" />.
            /// </summary>
            public SequenceBuilder<TdsTptSchemaOrOperator> SchemaOperatorSeqBuilder
            {
                get
                {
                    // The sequence builder is created on first access from the current sequence.
                    // Once it exists, BuildImpl uses its result in place of the stored sequence.
                    return this.schemaOperatorSeqBuilder ?? (this.schemaOperatorSeqBuilder = this.CreateSequenceBuilder(this.schemaOperatorSeq));
                }
            }
            
            /// <summary>
            /// Gets or sets the SchemaOperatorSeq sequence node.
            /// </summary>
            public Sequence<TdsTptSchemaOrOperator> SchemaOperatorSeq
            {
                get
                {
                    return this.schemaOperatorSeq;
                }
                set
                {
                    this.schemaOperatorSeq = value;
                    // Assigning a new sequence drops any sequence builder, so later edits start
                    // from the new value instead of overwriting it with stale contents.
                    this.SetModified();
                    this.schemaOperatorSeqBuilder = null;
                }
            }
            
            /// <summary>
            /// Gets a builder for a choice of <see 
            /// cref="TdsTptApplyStatement" /> or <see cref="TdsTptStepSequence" />.
            /// </summary>
            public ChoiceBuilder<TdsTptApplyStatement, TdsTptStepSequence> ApplyOrStepSequenceBuilder
            {
                get
                {
                    return this.applyOrStepSequenceBuilder ?? (this.applyOrStepSequenceBuilder = this.CreateChoiceBuilder(this.applyOrStepSequence));
                }
            }
            
            /// <summary>
            /// Gets or sets the ApplyOrStepSequence choice.
            /// </summary>
            public Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> ApplyOrStepSequence
            {
                get
                {
                    return this.applyOrStepSequence;
                }
                set
                {
                    // A null choice value is rejected only when there is no origin. With an
                    // origin, an empty choice later tells Copy to keep the origin's value.
                    if (((this.Origin == null) 
                                && (value.Value == null)))
                    {
                        throw new System.ArgumentNullException(@"value", @"ApplyOrStepSequence value can't be null.");
                    }
                    this.applyOrStepSequence = value;
                    this.SetModified();
                    // Dropping the choice builder makes the assigned value take effect; otherwise
                    // BuildImpl would rebuild from the old builder.
                    this.applyOrStepSequenceBuilder = null;
                }
            }
            
            /// <summary>
            /// Builds the node representation and returns it.
            /// </summary>
            /// <returns>The built node.</returns>
            protected override TdsTptDefineJob BuildImpl()
            {
                // With an origin, the node is produced by Copy so that copy tracking links it back
                // to the origin.
                if ((this.Origin != null))
                {
                    TdsTptDefineJob origin = this.Origin;
                    // A child builder, when set, wins over the stored value. The result is always
                    // wrapped in an Option that has a value, so an unset child passes an empty
                    // Option and clears that child in the copy.
                    Zenletia.Common.AST.Option<TdsTptSetJobVariableSequence>? setJobVariableSeq = Zenletia.Common.AST.Option.New(this.setJobVariableSeq.Builder?.Build() ?? this.setJobVariableSeq.Value);
                    Zenletia.Common.AST.Option<TdsTptUsingCharacter>? usingCharacter = Zenletia.Common.AST.Option.New(this.usingCharacter.Builder?.Build() ?? this.usingCharacter.Value);
                    Zenletia.Common.AST.Option<TdsSingleAccess>? jobName = Zenletia.Common.AST.Option.New(this.jobName.Builder?.Build() ?? this.jobName.Value);
                    Zenletia.Common.AST.Option<TdsTptDescription>? description = Zenletia.Common.AST.Option.New(this.description.Builder?.Build() ?? this.description.Value);
                    // A null result here means no sequence builder was ever created, so the stored
                    // sequence is used.
                    Zenletia.Common.AST.Sequence<TdsTptSchemaOrOperator> schemaOperatorSeq = this.schemaOperatorSeqBuilder?.Build();
                    if ((schemaOperatorSeq == null))
                    {
                        schemaOperatorSeq = this.schemaOperatorSeq;
                    }
                    Zenletia.Common.AST.Choice<TdsTptApplyStatement, TdsTptStepSequence> applyOrStepSequence;
                    if ((this.applyOrStepSequenceBuilder != null))
                    {
                        // The built choice is also saved back into the field, so a later build or
                        // read sees the same value.
                        applyOrStepSequence = this.applyOrStepSequence = this.applyOrStepSequenceBuilder.Build();
                    }
                    else
                    {
                        applyOrStepSequence = this.applyOrStepSequence;
                    }
                    return origin.Copy(setJobVariableSeq, usingCharacter, jobName, description, schemaOperatorSeq, applyOrStepSequence, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter builds the node from scratch together with
                    // the builder's comments. Children follow the same builder-over-value rule as
                    // above.
                    return TdsEmit.Instance.TptDefineJob((this.applyOrStepSequenceBuilder != null) ? (this.applyOrStepSequence = this.applyOrStepSequenceBuilder.Build()) : this.applyOrStepSequence, this.setJobVariableSeq.Builder?.Build() ?? this.setJobVariableSeq.Value, this.usingCharacter.Builder?.Build() ?? this.usingCharacter.Value, this.jobName.Builder?.Build() ?? this.jobName.Value, this.description.Builder?.Build() ?? this.description.Value, this.schemaOperatorSeqBuilder?.Build() ?? this.schemaOperatorSeq, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing required member from the emitter is turned into the builder's own
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
