/*
 * Represents a parenthesised, comma-separated list of cursor parameter declarations as a node with
 * readonly left parenthesis, parameter sequence and right parenthesis. The validating constructors
 * reject null members before the protected constructors assign fields, and the error constructors
 * create placeholder nodes from a location or raw text. GetSlot, Replace and the nested Serializer
 * walk the three members in the same order. New versions come from Copy or the nested Builder,
 * which can edit only the parameter sequence and emit a new node through Db2Emit.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2CursorParameterContainer : Db2Compound
    {
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<Db2CursorParameterDeclaration, SqlComma> Parameters;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "CursorParameterContainer";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 639276723740852650L;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before any
        /// field is set; the trailing 0 only picks the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CursorParameterContainer(SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar) : this(MemberValidation(lpar, parameters, rpar) ? lpar : null, parameters, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar)
        {
            // Only the first null in order Lpar, Parameters, Rpar is reported; e.g. null
            // parameters and null rpar give "Parameters".
            string paramName = lpar == null ? "Lpar" : (parameters == null ? "Parameters" : (rpar == null ? "Rpar" : null));
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "Db2CursorParameterContainer must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checks; reached by the deserializer and by the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CursorParameterContainer(SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            Parameters = parameters;
            Rpar = rpar;
        }
        
        /// <summary>
        /// Same validation as above, and the node also records the given source location as a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CursorParameterContainer(SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, parameters, rpar) ? lpar : null, parameters, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CursorParameterContainer(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<Db2CursorParameterDeclaration, SqlComma> parameters, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Parameters = parameters;
            Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2CursorParameterContainer(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2CursorParameterContainer(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes; the base always receives isError = true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CursorParameterContainer(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CursorParameterContainer(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.CursorParameterContainer; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the left parenthesis, 1 the parameter sequence (filled through the
            // sequence itself), 2 the right parenthesis; anything else throws.
            switch(index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return Parameters.Fill(ref slot);
                case 2:
                    return slot.Fill(Rpar);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<Db2CursorParameterContainer, Db2CursorParameterContainer.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public Db2CursorParameterContainer Copy(Sequence<Db2CursorParameterDeclaration, SqlComma> parameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both parentheses are always reused; a null parameters argument keeps the current
            // sequence.
            var result = Db2Emit.Instance.CreateCursorParameterContainer(Lpar, parameters ?? Parameters, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three members, including the parentheses, go through the replacer context before
            // a new node is emitted.
            return Db2Emit.Instance.CreateCursorParameterContainer(ctx.Apply(Lpar), ctx.Apply(Parameters), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2CursorParameterContainer, Db2CursorParameterContainer.Builder>
        {
            protected override Db2CursorParameterContainer CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CursorParameterContainer(ref location);
            }
            
            protected override Db2CursorParameterContainer CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CursorParameterContainer(text);
            }

            public override Builder CreateBuilder(Db2CursorParameterContainer node)
            {
                return new Db2CursorParameterContainer.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CursorParameterContainer>
        {
            public override long Key
            {
                get { return uniqueKey; } //CursorParameterContainer
            }

            protected override void WriteChildren(Db2CursorParameterContainer node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.Lpar);
                node.Parameters.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override Db2CursorParameterContainer CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so members read back from the stream are not
                // null-checked.
                return new Db2CursorParameterContainer((SqlPunctuator) ctx.Read(), Sequence<Db2CursorParameterDeclaration, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2CursorParameterContainer>
        {
            /// <summary>
            /// Holds the sequence as assigned or copied from the origin; it is used only while no
            /// sequence builder exists.
            /// </summary>
            private Sequence<Db2CursorParameterDeclaration, SqlComma> parameters;
            private SequenceBuilder<Db2CursorParameterDeclaration, SqlComma> parametersBuilder;

            public Builder (Db2CursorParameterContainer origin = null) : base(origin)
            {
                if (origin != null)
                {
                    parameters = origin.Parameters;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.CursorParameterContainer;
                }
            }

            public SequenceBuilder<Db2CursorParameterDeclaration, SqlComma> ParametersBuilder
            {
                // Created lazily from the current sequence; once created, BuildImpl builds from it
                // instead of from parameters.
                get { return parametersBuilder ?? (parametersBuilder = CreateSequenceBuilder(parameters)); }
            }

            public Sequence<Db2CursorParameterDeclaration, SqlComma> Parameters
            {
                get { return parameters; }
                set
                {
                    parameters = value;
                    SetModified();
                    // Dropping the sequence builder makes the assigned sequence win at build time;
                    // otherwise an older builder would override it.
                    parametersBuilder = null;
                }
            }

            protected override Db2CursorParameterContainer BuildImpl()
            {
                // With an origin the result is a copy that keeps the origin's parentheses and
                // takes only the new parameter sequence.
                if ((object) this.Origin != null)
                    return this.Origin.Copy(parametersBuilder?.Build() ?? parameters, CopyTrackerToken);
                try
                {
                    // Without an origin the node is emitted from the sequence and the builder's
                    // comments; an ArgumentNullException is rethrown through
                    // GetMissingMemberException.
                    return Db2Emit.Instance.CursorParameterContainer(parametersBuilder?.Build() ?? parameters, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
