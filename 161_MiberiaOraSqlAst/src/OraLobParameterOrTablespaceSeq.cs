/*
 * Defines an Oracle SQL syntax-tree node whose single child is a sequence of
 * OraLobParameterOrTablespace nodes, together with the factory, serializer and builder that
 * produce it. Internal constructors validate the sequence and chain to protected ones that store
 * it, while error constructors make placeholder nodes from a location or from raw text. Tree code
 * reads the child through GetSlot and SlotCount. The child field is readonly, so Copy, Replace and
 * the Builder never change a node; they create a new one through OraEmit.Instance. The Serializer
 * writes the sequence and reads it back through the constructor that skips validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <content>
    /// Node of type 'LobParameterOrTablespaceSeq'.
    /// </content>
    public class OraLobParameterOrTablespaceSeq : OraCompound
    {

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can run
        /// before this(...). It either throws or returns true, so the ternary always forwards the
        /// original sequence.
        /// </summary>
        internal OraLobParameterOrTablespaceSeq(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace) : this(MemberValidation(parameterOrTablespace) ? parameterOrTablespace : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming the member when the sequence is null, and otherwise
        /// returns true so the call can sit inside an expression. Only null is rejected, so an
        /// empty sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace)
        {
            string invalid = null;
            if (parameterOrTablespace == null) invalid = "ParameterOrTablespace";
            if (invalid != null) throw new ArgumentNullException(invalid, "OraLobParameterOrTablespaceSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the sequence with no null check. The unused int only separates this overload from
        /// the validating one that takes the same sequence, and the serializer's CreateObject calls
        /// it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobParameterOrTablespaceSeq(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace, int __filler) :    base(0)
        {
            this.ParameterOrTablespace = parameterOrTablespace;
        }

        #region Known children

        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> ParameterOrTablespace;
        #endregion
        //--------------------
        // Constructor part
        //--------------------
        [ExcludeFromCodeCoverage]
        internal OraLobParameterOrTablespaceSeq(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameterOrTablespace) ? parameterOrTablespace : null)
        {
        }

        /// <summary>
        /// Behaves like the filler constructor but also records the source location. The false
        /// passed to the base is the same argument that the isError constructor below forwards, so
        /// this node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobParameterOrTablespaceSeq(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace) : base(ref locationInfo, false)
        {
            this.ParameterOrTablespace = parameterOrTablespace;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobParameterOrTablespaceSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text atoms. ParameterOrTablespace is never assigned here, so
        /// it stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobParameterOrTablespaceSeq(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location. It passes true as the error flag and leaves
        /// ParameterOrTablespace null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobParameterOrTablespaceSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraLobParameterOrTablespaceSeq(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The Builder's TypeId returns this same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LobParameterOrTablespaceSeq; } }

        /// <summary>
        /// Gives generic tree code access to children by position. Index 0 is the only valid index,
        /// and any other value throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The sequence fills the slot itself, and its return value is passed straight
                    // back.
                    return this.ParameterOrTablespace.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        //--------------------
        // Node fatory part
        //--------------------
        [ExcludeFromCodeCoverage]
        public static Factory<OraLobParameterOrTablespaceSeq, OraLobParameterOrTablespaceSeq.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        
        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot clear the child. The new node
        /// comes from OraEmit.Instance and is then handed to TrackCopy with the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobParameterOrTablespaceSeq Copy(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLobParameterOrTablespaceSeq(parameterOrTablespace ?? this.ParameterOrTablespace);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a replacement from whatever ctx.Apply returns for the child sequence. This node
        /// itself is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLobParameterOrTablespaceSeq(ctx.Apply<OraLobParameterOrTablespace>(this.ParameterOrTablespace));
        }

        //--------------------
        // Node factory part
        //--------------------

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraLobParameterOrTablespaceSeq, OraLobParameterOrTablespaceSeq.Builder>
        {
            /// <summary>
            /// Both error hooks lead to constructors that leave the child null.
            /// </summary>
            protected override OraLobParameterOrTablespaceSeq CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobParameterOrTablespaceSeq(ref location);
            }
    
            protected override OraLobParameterOrTablespaceSeq CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraLobParameterOrTablespaceSeq(text);
            }

            public override OraLobParameterOrTablespaceSeq.Builder CreateBuilder(OraLobParameterOrTablespaceSeq node)
            {
                return new OraLobParameterOrTablespaceSeq.Builder(node);
            }
        }
        
        // Node identification constants
        public const string NodeName = "LobParameterOrTablespaceSeq";
        /// <summary>
        /// One static instance is shared by all nodes of this type and is filled lazily by Factory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723778602378L;

        //--------------------
        // Serializer part
        //--------------------

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobParameterOrTablespaceSeq>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraLobParameterOrTablespaceSeq node, SerializerContext ctx)
            {
                // Writes only the child sequence, so CreateObject must read exactly one sequence.
                node.ParameterOrTablespace.Serialize(ctx);
            }
    
            protected override OraLobParameterOrTablespaceSeq CreateObject(SerializerContext ctx)
            {
                // Passing 0 selects the constructor that skips MemberValidation.
                return new OraLobParameterOrTablespaceSeq(Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace>.Read(ctx), 0);
            }
        }

        //--------------------
        // Builder part
        //--------------------

        /// <content>
        /// Node builder of type 'LobParameterOrTablespaceSeq'.
        /// </content>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobParameterOrTablespaceSeq>
        {

            /// <summary>
            /// The plain child value. BuildImpl uses it only when no sequence builder has been
            /// created.
            /// </summary>
            private Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> parameterOrTablespace;
            private Zenletia.Common.AST.SequenceBuilder<OraLobParameterOrTablespace> parameterOrTablespaceBuilder;

            /// <summary>
            /// With an origin, the builder starts from that node's sequence, so edits begin from
            /// the existing child.
            /// </summary>
            public Builder(OraLobParameterOrTablespaceSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.parameterOrTablespace = origin.ParameterOrTablespace;
                }
            }

            #region Node properties

            public override int TypeId { get { return OraConstants.LobParameterOrTablespaceSeq; } }

            /// <summary>
            /// Created on first access and seeded from the current sequence. Once it exists,
            /// BuildImpl prefers its Build result over the plain field.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<OraLobParameterOrTablespace> ParameterOrTablespaceBuilder { get { return this.parameterOrTablespaceBuilder ?? (this.parameterOrTablespaceBuilder = this.CreateSequenceBuilder<OraLobParameterOrTablespace>(this.parameterOrTablespace)); } }

            public Zenletia.Common.AST.Sequence<OraLobParameterOrTablespace> ParameterOrTablespace
            {
                get
                {
                    return this.parameterOrTablespace;
                }
                set
                {
                    this.parameterOrTablespace = value;
                    this.SetModified();
                    // Dropping the sequence builder stops an older builder from overriding the
                    // newly assigned sequence at build time.
                    this.parameterOrTablespaceBuilder = null;
                }
            }

            #endregion
            //--------------------
            // Builder part
            //--------------------

            protected override OraLobParameterOrTablespaceSeq BuildImpl()
            {
                // When editing an existing node, the change goes through Origin.Copy with
                // CopyTrackerToken, so the result is tracked as a copy of the origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.parameterOrTablespaceBuilder?.Build() ?? this.parameterOrTablespace, this.CopyTrackerToken);
                }
                
                // When building a new node, an ArgumentNullException raised during creation is
                // turned into the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.LobParameterOrTablespaceSeq(this.parameterOrTablespaceBuilder?.Build() ?? this.parameterOrTablespace);
                }
                catch (ArgumentNullException error)
                {
                    throw this.GetMissingMemberException(error);
                }
            }
        }



    }
}
