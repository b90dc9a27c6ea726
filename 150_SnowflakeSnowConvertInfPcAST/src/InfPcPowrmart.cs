/*
 * Models the root Powrmart element of an Informatica PowerCenter export as an immutable
 * syntax-tree node with four members: a creation date, a repository version, a list of
 * repositories and an optional parse failure reason. ReadFrom builds the node from an XmlReader
 * and hands each REPOSITORY child to InfPcRepository.ReadFrom. WriteTo writes the node back as a
 * POWERMART element. The slot methods, Copy and Replace expose the members in the same fixed order
 * to the tree framework. The nested Serializer stores nodes in binary form, and the nested Builder
 * lets callers edit a copy and then build a new node.
 */
using System.Collections.Generic;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Powrmart class.
    /// </summary>
    public class InfPcPowrmart : InfPcCompound
    {
        /// <summary>
        /// CreationDate field.
        /// </summary>
        public readonly InfPcLiteral CreationDate;
        /// <summary>
        /// RepositoryVersion field.
        /// </summary>
        public readonly InfPcLiteral RepositoryVersion;
        /// <summary>
        /// Repositories field.
        /// </summary>
        public readonly Sequence<InfPcRepository> Repositories;
        /// <summary>
        /// ParseFailureReason field.
        /// </summary>
        public readonly Option<InfPcLiteral> ParseFailureReason;

        /// <summary>
        /// Powrmart XML element name
        /// </summary>
        public const string NodeName = "Powrmart";

        /// <summary>
        /// Deserializes (reads) a Powrmart from a XmlReader.
        /// </summary>
        /// <param name="reader">The XmlReader to read from. Reader.NodeType must be XmlNodeType.Element.</param>
        /// <returns>The loaded Powrmart instance</returns>
        public static InfPcPowrmart ReadFrom(XmlReader reader)
        {
            // Both stay null when their attribute is absent, and they are passed on as null to
            // InfPcEmit.Instance.Powrmart.
            InfPcLiteral creationDate = null;
            InfPcLiteral repositoryVersion = null;

            // Each attribute value is first turned into a literal, and only then is its name
            // checked, so a CREATION_DATE="x" attribute becomes a literal holding "x".
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);

                var value = reader.Value;
                var attribute = InfPcEmit.Instance.LiteralFromString(value);

                switch (reader.Name)
                {
                    case @"CREATION_DATE":
                        creationDate = attribute;
                        break;
                    case @"REPOSITORY_VERSION":
                        repositoryVersion = attribute;
                        break;
                    default:
                        // Any attribute other than the two known ones stops the read instead of
                        // being skipped.
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Moving back from the last attribute to the element is needed before IsEmptyElement
            // and Read can work on the element itself.
            reader.MoveToElement();

            var repositories = new List<InfPcRepository>();

            if (reader.IsEmptyElement)
            {
                // A self-closing element has no content or end tag, so one Read moves past it and
                // the repository list stays empty.
                reader.Read();
            }
            else
            {
                // This Read steps into the element's content, and the loop runs until the reader
                // reaches the element's own end tag.
                reader.Read();

                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (
                    reader.NodeType == XmlNodeType.Element
                    &&
                    reader.Name == @"REPOSITORY"
                    )
                    {
                        // InfPcRepository.ReadFrom must leave the reader after the repository's
                        // end tag, or this loop would see the same node again.
                        repositories.Add(InfPcRepository.ReadFrom(reader));
                    }
                    else
                    {
                        // Text, comments and any non-REPOSITORY element are passed over with all
                        // their content.
                        reader.Skip();
                    }
                }

                // Consumes the POWERMART end tag so the caller's reader sits on the next sibling.
                reader.Read();
            }

            // A successful read records no failure reason, so the empty option is passed in that
            // position.
            return InfPcEmit.Instance.Powrmart(creationDate, repositoryVersion, repositories.ToArray(), (InfPcLiteral)Option<InfPcLiteral>.Empty);
        }

        /// <summary>
        /// Serializes (writes) this Powrmart to a XmlWriter.
        /// </summary>
        /// <param name="writer">XmlWriter to write to.</param>
        public override void WriteTo(XmlWriter writer)
        {
            // The element is written as POWERMART, and the literals' string values go into the
            // same attribute names that ReadFrom accepts.
            writer.WriteStartElement(@"POWERMART");

            writer.WriteAttributeString(@"CREATION_DATE", CreationDate.Value.AsString());

            writer.WriteAttributeString(@"REPOSITORY_VERSION", RepositoryVersion.Value.AsString());

            // Repositories are written in sequence order. ParseFailureReason is not written, so it
            // does not survive a trip through XML.
            foreach (var element in Repositories)
            {
                element.WriteTo(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the chained constructor call, so nulls are rejected before
        /// the base constructor runs. It either returns true or throws, so the ternary always
        /// passes creationDate on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcPowrmart(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Sequence<InfPcRepository> repositories, Option<InfPcLiteral> parseFailureReason) : this(MemberValidation(creationDate, repositoryVersion, repositories) ? creationDate : null, repositoryVersion, repositories, parseFailureReason, 0)
        {
        }

        /// <summary>
        /// Checks the members in a fixed order and names only the first null one. If both
        /// creationDate and repositories are null, the exception names "CreationDate".
        /// ParseFailureReason is an Option value and is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Sequence<InfPcRepository> repositories)
        {
            var memberName =
                creationDate == null
                    ? "CreationDate"
                    : repositoryVersion == null
                    ? "RepositoryVersion"
                    : repositories == null
                    ? "Repositories"
                    : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "InfPcPowrmart must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation. The int parameter exists only to give this constructor a different
        /// signature from the validating one. The Serializer uses it to rebuild stored nodes
        /// exactly as they were saved.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcPowrmart(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Sequence<InfPcRepository> repositories, Option<InfPcLiteral> parseFailureReason, int __filler) : base(0)
        {
            CreationDate = creationDate;
            RepositoryVersion = repositoryVersion;
            Repositories = repositories;
            ParseFailureReason = parseFailureReason;
        }

        /// <summary>
        /// Same as the validating constructor above, but it also keeps the source location of the
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcPowrmart(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Sequence<InfPcRepository> repositories, Option<InfPcLiteral> parseFailureReason, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(creationDate, repositoryVersion, repositories) ? creationDate : null, repositoryVersion, repositories, parseFailureReason)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base class, so a node built here is a normal node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcPowrmart(ref LocationInfo locationInfo, InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Sequence<InfPcRepository> repositories, Option<InfPcLiteral> parseFailureReason) : base(ref locationInfo, false)
        {
            CreationDate = creationDate;
            RepositoryVersion = repositoryVersion;
            Repositories = repositories;
            ParseFailureReason = parseFailureReason;
        }

        /// <summary>
        /// Leaves all four members at their defaults, so code reading this node must not assume
        /// they are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcPowrmart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcPowrmart(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location. The true flag marks it as an error, and NodeFactory
        /// uses it when parsing fails.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcPowrmart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcPowrmart(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Both the node and its Builder return InfPcConstants.Powrmart, so the two report the
            // same type id.
            get { return InfPcConstants.Powrmart; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the declaration order, 0 to 3. SlotCount, Replace, the
            // Serializer and the Builder all depend on this order, so adding a member means
            // changing each of them together.
            switch (index)
            {
                case 0: return slot.Fill(CreationDate);
                case 1: return slot.Fill(RepositoryVersion);
                // The sequence and option members fill the slot through their own Fill methods,
                // while the two plain literals go through slot.Fill.
                case 2: return Repositories.Fill(ref slot);
                case 3: return ParseFailureReason.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<InfPcPowrmart, Builder> Factory
        {
            // The factory is created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcPowrmart Copy(InfPcLiteral creationDate = null, InfPcLiteral repositoryVersion = null, Sequence<InfPcRepository> repositories = null, Option<InfPcLiteral>? parseFailureReason = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current member", so Copy cannot be used to clear a
            // member. The nullable Option for parseFailureReason lets a caller pass an explicit
            // empty option to drop the reason, which is different from passing null to keep it.
            var __result = InfPcEmit.Instance.CreatePowrmart(creationDate ?? CreationDate, repositoryVersion ?? RepositoryVersion, repositories ?? Repositories, parseFailureReason.HasValue ? parseFailureReason.Value : ParseFailureReason);
            // Records the new node as a copy of this one, using the token source the caller
            // passed.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is given to the replacer context, and the node is rebuilt from whatever
            // that context returns.
            return InfPcEmit.Instance.CreatePowrmart(ctx.Apply<InfPcLiteral>(CreationDate), ctx.Apply<InfPcLiteral>(RepositoryVersion), ctx.Apply<InfPcRepository>(Repositories), ctx.Apply<InfPcLiteral>(ParseFailureReason));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcPowrmart, Builder>
        {
            /// <summary>
            /// Both overloads build error nodes through the constructors that mark the node as an
            /// error or keep only its raw text.
            /// </summary>
            protected override InfPcPowrmart CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcPowrmart(ref location);
            }

            protected override InfPcPowrmart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcPowrmart(text);
            }

            public override Builder CreateBuilder(InfPcPowrmart node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Serializer's Key property returns this value.
        /// </summary>
        private const long uniqueKey = 639276723730823658L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcPowrmart>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(InfPcPowrmart node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: the two literals,
                // then the repository sequence, then the option.
                ctx.Write(node.CreationDate);
                ctx.Write(node.RepositoryVersion);
                node.Repositories.Serialize(ctx);
                node.ParseFailureReason.Serialize(ctx);
            }

            protected override InfPcPowrmart CreateObject(SerializerContext ctx)
            {
                var creationDate = (InfPcLiteral)ctx.Read();
                var repositoryVersion = (InfPcLiteral)ctx.Read();
                var repositories = Sequence<InfPcRepository>.Read(ctx);
                var parseFailureReason = Option<InfPcLiteral>.Read(ctx);
                // Uses the non-validating constructor, so a stored node is rebuilt without the
                // null checks.
                return new InfPcPowrmart(creationDate, repositoryVersion, repositories, parseFailureReason, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcPowrmart>
        {
            /// <summary>
            /// These accessors are created on first use and then shared by all builders.
            /// </summary>
            private static MemberAccessor<InfPcLiteral, Builder> creationDateAccessor;
            private static MemberAccessor<InfPcLiteral, Builder> repositoryVersionAccessor;
            private static MemberAccessor<InfPcLiteral, Builder> parseFailureReasonAccessor;

            public Builder(InfPcPowrmart origin = null) : base(origin)
            {
                // Starts from the origin's members. The failure-reason member is set only when the
                // origin has a reason, so an empty option leaves it unset.
                if (origin != null)
                {
                     creationDate.Value = origin.CreationDate;
                    repositoryVersion.Value = origin.RepositoryVersion;
                    repositories = origin.Repositories;
                    if (origin.ParseFailureReason.HasValue)
                    {
                        parseFailureReason.Value = origin.ParseFailureReason.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return InfPcConstants.Powrmart; }
            }

            private Member<InfPcLiteral> creationDate;
            public InfPcLiteral CreationDate
            {
                get { return creationDate.Value; }
                // Rejects null as soon as it is set, so the missing value cannot reach BuildImpl.
                set { creationDate.SetValue(value ?? throw new System.ArgumentNullException("value", "CreationDate value can't be null."), this); }
            }

            public TBuilder GetCreationDateBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a builder for the current creation-date literal, made by the given
                // factory, so the caller can edit that literal in place.
                return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref creationDate);
            }

            public void SetCreationDateBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                creationDate.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetCreationDateSlot()
            {
                // The lambda returns a reference to the builder's own field, so the proxy reads
                // and writes that field directly rather than a copy.
                return CreateMemberProxy(this, creationDateAccessor ?? (creationDateAccessor = new MemberAccessor<InfPcLiteral, Builder>(builder => ref builder.creationDate)));
            }

            private Member<InfPcLiteral> repositoryVersion;
            public InfPcLiteral RepositoryVersion
            {
                get { return repositoryVersion.Value; }
                set { repositoryVersion.SetValue(value ?? throw new System.ArgumentNullException("value", "RepositoryVersion value can't be null."), this); }
            }

            public TBuilder GetRepositoryVersionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref repositoryVersion);
            }

            public void SetRepositoryVersionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                repositoryVersion.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetRepositoryVersionSlot()
            {
                return CreateMemberProxy(this, repositoryVersionAccessor ?? (repositoryVersionAccessor = new MemberAccessor<InfPcLiteral, Builder>(builder => ref builder.repositoryVersion)));
            }

            private Sequence<InfPcRepository> repositories;
            private SequenceBuilder<InfPcRepository> repositoriesBuilder;

            public SequenceBuilder<InfPcRepository> RepositoriesBuilder
            {
                // The sequence builder is made from the repositories at the time of first access
                // and then kept.
                get { return repositoriesBuilder ?? (repositoriesBuilder = CreateSequenceBuilder(repositories)); }
            }

            public Sequence<InfPcRepository> Repositories
            {
                get { return repositories; }
                // Throwing away the sequence builder matters because BuildImpl prefers it over the
                // repositories field. Without this, edits made earlier through RepositoriesBuilder
                // would override the value just set.
                set { repositories = value; SetModified(); repositoriesBuilder = null; }
            }

            private Member<InfPcLiteral> parseFailureReason;
            public InfPcLiteral ParseFailureReason
            {
                get { return parseFailureReason.Value; }
                // Unlike the two required literals, null is accepted here because this member is
                // optional.
                set { parseFailureReason.SetValue(value, this); }
            }

            public TBuilder GetParseFailureReasonBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref parseFailureReason);
            }

            public void SetParseFailureReasonBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                parseFailureReason.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetParseFailureReasonSlot()
            {
                return CreateMemberProxy(this, parseFailureReasonAccessor ?? (parseFailureReasonAccessor = new MemberAccessor<InfPcLiteral, Builder>(builder => ref builder.parseFailureReason)));
            }

            protected override InfPcPowrmart BuildImpl()
            {
                // When the builder started from an existing node, the result is a Copy of it.
                // Members the builder does not provide therefore fall back to the origin's values,
                // and the copy is tracked with this builder's token.
                if (Origin != null)
                {
                    return Origin.Copy(
                        creationDate.GetValue(),
                        repositoryVersion.GetValue(),
                        repositoriesBuilder?.Build() ?? repositories,
                        Option.New(parseFailureReason.Builder?.Build() ?? parseFailureReason.Value),
                        CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin, the node is built from scratch with the builder's current
                    // values.
                    return InfPcEmit.Instance.Powrmart(
                        creationDate.GetValue(),
                        repositoryVersion.GetValue(),
                        repositoriesBuilder?.Build() ?? repositories,
                        parseFailureReason.Builder?.Build() ?? parseFailureReason.Value
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from building the node is turned into the builder's
                    // missing-member exception before it reaches the caller.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
