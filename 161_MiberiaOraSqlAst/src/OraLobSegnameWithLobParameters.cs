/*
 * An immutable syntax-tree node that pairs a required LOB segment name with optional LOB storage
 * parameters. Nodes come from the validating internal constructors, from the Serializer (which
 * reads the two children in the order WriteChildren writes them), or from the Builder, which
 * gathers members and builds either through OraEmit or by copying an origin node. GetSlot and
 * SlotCount expose the two children by index. Copy and Replace return new nodes instead of
 * changing this one. Error nodes get only a location or text, so both members keep their default
 * values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;

    public class OraLobSegnameWithLobParameters : OraCompound
    {
        /// <summary>
        /// Shared by every instance; the Factory getter creates it on first access and returns the
        /// same object afterwards.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723778610507L;

        public const string NodeName = "LobSegnameWithLobParameters";

        public readonly Miberia.AnsiSql.AST.SqlName LobSegName;
        public readonly Option<OraLobStorageParameters> LobParameters;

        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes lobSegName
        /// on; the trailing 0 picks the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraLobSegnameWithLobParameters(Miberia.AnsiSql.AST.SqlName lobSegName, Option<OraLobStorageParameters> lobParameters) :
            this(MemberValidation(lobSegName) ? lobSegName : null, lobParameters, 0)
        { }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName lobSegName)
        {
            // Only the name is checked, because LobParameters is an Option and its emptiness is
            // legal; a null name throws ArgumentNullException with parameter name "LobSegName".
            var parameter = lobSegName == null ? "LobSegName" : null;
            if (parameter != null)
            {
                throw new System.ArgumentNullException(
                   parameter, "OraLobSegnameWithLobParameters must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the members without validation; the Serializer's CreateObject uses this
        /// overload, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraLobSegnameWithLobParameters(Miberia.AnsiSql.AST.SqlName lobSegName, Option<OraLobStorageParameters> lobParameters, int __filler) :
            base(0)
        {
            this.LobSegName = lobSegName;
            this.LobParameters = lobParameters;
        }

        /// <summary>
        /// Same validation as the overload without a location, then delegates to the
        /// location-taking protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraLobSegnameWithLobParameters(Miberia.AnsiSql.AST.SqlName lobSegName, Option<OraLobStorageParameters> lobParameters, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lobSegName) ? lobSegName : null, lobParameters)
        { }

        [ExcludeFromCodeCoverage()]
        protected OraLobSegnameWithLobParameters(
            ref LocationInfo locationInfo, 
            Miberia.AnsiSql.AST.SqlName lobSegName, 
            Option<OraLobStorageParameters> lobParameters) : 
                base(ref locationInfo, false) 
        {
            this.LobSegName = lobSegName;
            this.LobParameters = lobParameters;
        }

        /// <summary>
        /// Sets neither member and passes the error flag straight to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected OraLobSegnameWithLobParameters(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)         { }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; both members stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraLobSegnameWithLobParameters(Sequence<PlainAtom> text) :
            base(text)
        { }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal OraLobSegnameWithLobParameters(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]
        protected OraLobSegnameWithLobParameters(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return OraConstants.LobSegnameWithLobParameters; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices must stay in step with SlotCount (2): index 0 is the name and index 1
            // is the optional parameters, which fill the slot through the Option itself.
            switch (index) {
                case 0: return slot.Fill(this.LobSegName);
                case 1: return this.LobParameters.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage()]
        public static Factory<OraLobSegnameWithLobParameters, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        public OraLobSegnameWithLobParameters Copy(
                Miberia.AnsiSql.AST.SqlName lobSegName = null,
                Option<OraLobStorageParameters>? lobParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member, so Copy() with no arguments reproduces
            // both children in a new node built through OraEmit.
            OraLobSegnameWithLobParameters newNode = OraEmit.Instance.CreateLobSegnameWithLobParameters(
                lobSegName ?? this.LobSegName, lobParameters ?? this.LobParameters);
                // Passes the new node and the optional token source to TrackCopy before the node
                // is returned.
                TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child and builds a fresh node from the results,
            // leaving this node untouched.
            return OraEmit.Instance.CreateLobSegnameWithLobParameters(
               ctx.Apply(this.LobSegName), ctx.Apply(this.LobParameters));
        }

        /// Factory that creates OraLobSegnameWithLobParameters instances and its builders
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraLobSegnameWithLobParameters, OraLobSegnameWithLobParameters.Builder>
        {
            protected override OraLobSegnameWithLobParameters CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobSegnameWithLobParameters(ref location);
            }

            protected override OraLobSegnameWithLobParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobSegnameWithLobParameters(text);
            }

            public override OraLobSegnameWithLobParameters.Builder CreateBuilder(OraLobSegnameWithLobParameters node)
            {
                return new OraLobSegnameWithLobParameters.Builder(node);
            }
        }

        /// Serializer for OraLobSegnameWithLobParameters
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobSegnameWithLobParameters>
        {
            /// <summary>
            /// Returns the class-level uniqueKey constant.
            /// </summary>
            public override System.Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraLobSegnameWithLobParameters node, SerializerContext ctx)
            {
                // This write order, name first and then parameters, must match the read order in
                // CreateObject.
                ctx.Write(node.LobSegName);
                node.LobParameters.Serialize(ctx);
            }

            protected override OraLobSegnameWithLobParameters CreateObject(SerializerContext ctx)
            {
                // Reads the name and then the Option, and constructs through the unvalidated
                // filler overload.
                return new OraLobSegnameWithLobParameters((Miberia.AnsiSql.AST.SqlName)ctx.Read(), Option<OraLobStorageParameters>.Read(ctx), 0);
            }
        }

        /// Builder class for OraLobSegnameWithLobParameters
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraLobSegnameWithLobParameters>
        {
            /// <summary>
            /// Each Member can hold a direct value or a nested builder; BuildImpl prefers the
            /// builder's result when one is set.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlName> lobSegName;
            private Member<OraLobStorageParameters> lobParameters;

            public Builder(OraLobSegnameWithLobParameters origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.lobSegName.Value = origin.LobSegName;
                    // An empty Option on the origin leaves the parameters member unset rather than
                    // storing an empty value.
                    if (origin.LobParameters.HasValue)
                    {
                        this.lobParameters.Value = origin.LobParameters.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.LobSegnameWithLobParameters; }
            }

            public Miberia.AnsiSql.AST.SqlName LobSegName
            {
                get {
                    return this.lobSegName.Value;
                }
                set {
                    this.lobSegName.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "LobSegName value can't be null."), this);
                }
            }

            public TBuilder GetLobSegNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.lobSegName);
            }

            public void SetLobSegNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.lobSegName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetLobSegNameSlot()
            {
                // The lambda returns a reference to the builder's own field, so the proxy reads
                // and writes that member in place.
                return CreateMemberProxy(this, (builder) => ref builder.lobSegName);
            }

            public OraLobStorageParameters LobParameters
            {
                get {
                    return this.lobParameters.Value;
                }
                set {
                    // Unlike LobSegName, this setter has no null check because the parameters are
                    // optional.
                    this.lobParameters.SetValue(value, this);
                }
            }

            public TBuilder GetLobParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraLobStorageParameters
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.lobParameters);
            }

            public OraLobStorageParameters.Builder GetLobParametersBuilder()
            {
                // Convenience overload that uses OraLobStorageParameters' own factory.
                return this.GetLobParametersBuilder(OraLobStorageParameters.Factory);
            }

            public void SetLobParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobStorageParameters
            {
                this.lobParameters.SetBuilder(builder, this);
            }

            public MemberProxy<OraLobStorageParameters> GetLobParametersSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.lobParameters);
            }

            protected override OraLobSegnameWithLobParameters BuildImpl()
            {
                // With an origin, the builder goes through Copy, so a null name from GetValue
                // keeps the origin's name; for parameters, a nested builder's result wins over a
                // stored value.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.lobSegName.GetValue(), Option.New(this.lobParameters.Builder?.Build() ?? this.lobParameters.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the builder calls OraEmit directly; an
                    // ArgumentNullException raised during creation is replaced by the exception
                    // from GetMissingMemberException.
                    return OraEmit.Instance.LobSegnameWithLobParameters(this.lobSegName.GetValue(), this.lobParameters.Builder?.Build() ?? this.lobParameters.Value);
                }
                catch (System.ArgumentNullException missingMemberException)
                {
                    throw this.GetMissingMemberException(missingMemberException);
                }
            }
        }
    }
}
