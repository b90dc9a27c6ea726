/*
 * Represents the start of an ALTER PROCEDURE statement as a syntax-tree node with two children: an
 * ALTER keyword and a procedure keyword. Nodes are made either by the internal constructors, which
 * null-check both children before storing them, or by the error constructors that NodeFactory
 * uses, which leave both children null. Tree walkers reach the children through GetSlot in a fixed
 * order (Alter at 0, Procedure at 1). The Serializer writes and reads the children in that same
 * order under a fixed key. The Builder changes only the procedure keyword and yields a new node
 * through Copy, because the node's fields are readonly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public  class HvAlterProcedureStart : SqlProcedureStart, IHvAst
    {
#pragma warning disable 1591        
        public readonly SqlKeyword Alter;
        public readonly HvProcedureProcKeyword Procedure;
#pragma warning restore 1591

        public const string NodeName = "AlterProcedureStart";
        /// <summary>
        /// Set once by the static constructor from HvLanguageServices.InitToken, and read by each
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes alter
        /// through unchanged, and the check runs before any field is stored. The trailing 0 selects
        /// the protected overload that stores the children without checking them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvAlterProcedureStart(SqlKeyword alter, HvProcedureProcKeyword procedure)
          : this(MemberValidation(alter, procedure) ? alter : null, procedure, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, HvProcedureProcKeyword procedure)
        {
            // Alter is checked before Procedure, so if both are null the exception names Alter.
            string paramName = alter == null ? "Alter" : procedure == null ? "Procedure" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, string.Format("{0} must not contain null members.", nameof(HvAlterProcedureStart)));
            return true;
        }

        /// <summary>
        /// Stores the children without checking them. Serializer.CreateObject calls this overload
        /// directly, so deserialized children are not null-checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvAlterProcedureStart(SqlKeyword alter, HvProcedureProcKeyword procedure, int __filler)
          : base(0)
          {
            object obj = InitToken;
            this.Alter = alter;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Same validation as the parameterless-location overload, but it also records the source
        /// location, which is passed by ref to the base with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvAlterProcedureStart(SqlKeyword alter, HvProcedureProcKeyword procedure, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(alter, procedure) ? alter : null, procedure)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvAlterProcedureStart(ref LocationInfo locationInfo, SqlKeyword alter, HvProcedureProcKeyword procedure)
          : base(ref locationInfo, false)
          {
            object obj = InitToken;
            this.Alter = alter;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Leaves Alter and Procedure null; the caller decides whether the base marks the node as
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvAlterProcedureStart(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
          {
            object obj = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; both children stay null.
        /// NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvAlterProcedureStart(Sequence<PlainAtom> text)
          : base(text)
          {
            object obj = InitToken;
        }

        /// <summary>
        /// Error node at a source location: it always passes isError true and leaves both children
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvAlterProcedureStart(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
          {
            object obj = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvAlterProcedureStart(PlainAtom node)
          : base(node)
          {
            object obj = InitToken;
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a builder and the node it produces report
        /// the same type id.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return HvConstants.AlterProcedureStart;
            }
        }

        /// <summary>
        /// Only 0 and 1 are valid, matching SlotCount; any other index, including a negative one,
        /// throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill((Zenletia.Common.AST.Atom) Alter);
            if (index == 1)
                return slot.Fill((Zenletia.Common.AST.Atom) Procedure);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<HvAlterProcedureStart, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new HvAlterProcedureStart.NodeFactory());
            }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Alter is always taken from this node. A null procedure means "keep the current one", so
        /// Copy cannot clear it. TrackCopy then links the copy to this node, using the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public HvAlterProcedureStart Copy(HvProcedureProcKeyword procedure = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvAlterProcedureStart copy = HvEmit.Instance.CreateAlterProcedureStart(this.Alter, procedure == null ? this.Procedure : procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through the replacer context and builds a fresh node from the results;
        /// this node is left as it was.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
          return HvEmit.Instance.CreateAlterProcedureStart(ctx.Apply(this.Alter), ctx.Apply(this.Procedure));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
          get
          {
            return HvLanguageServices.Instance;
          }
        }

        static HvAlterProcedureStart()
        {
          HvAlterProcedureStart.InitToken = HvLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies the shared Factory with error nodes for failed parses and with builders seeded
        /// from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvAlterProcedureStart, Builder>
        {
            protected override HvAlterProcedureStart CreateErrorNode(ref LocationInfo location)
            {
                return new HvAlterProcedureStart(ref location);
            }

            protected override HvAlterProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvAlterProcedureStart(text);
            }

            public override Builder CreateBuilder(HvAlterProcedureStart node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can find it; Key tells this node
        /// type apart in a serialized stream.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvAlterProcedureStart>
        {
            public override long Key
            {
                get
                {
                    return HvAlterProcedureStart.uniqueKey;
                }
            }

            protected override void WriteChildren(HvAlterProcedureStart node, SerializerContext ctx)
            {
                // The write order, Alter then Procedure, must match the read order in
                // CreateObject.
                ctx.Write(node.Alter);
                ctx.Write(node.Procedure);
            }

            protected override HvAlterProcedureStart CreateObject(SerializerContext ctx)
            {
                // The casts fail if the stream holds a different node type at either position.
                return new HvAlterProcedureStart((SqlKeyword) ctx.Read(), (HvProcedureProcKeyword) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key; it must stay stable for data already written with it.
        /// </summary>
        private const long uniqueKey = 639276723729564847;

        /// <summary>
        /// Holds only the procedure keyword; with an origin, Alter is carried over by Origin.Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvAlterProcedureStart>
        {
            private HvProcedureProcKeyword procedure;

            /// <summary>
            /// Without an origin, procedure starts null and has to be set before Build.
            /// </summary>
            public Builder(HvAlterProcedureStart origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                this.procedure = origin.Procedure;
            }

            public override int TypeId
            {
                get
                {
                    return HvConstants.AlterProcedureStart;
                }
            }

            public HvProcedureProcKeyword Procedure
            {
                get
                {
                    return this.procedure;
                }

                set
                {
                    // Null is accepted only when there is an origin, where it means that Copy
                    // keeps the origin's procedure keyword.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof (value), string.Format("{0} value can't be null.", "Procedure"));
                    this.procedure = value;
                    this.SetModified();
                }
            }

            protected override HvAlterProcedureStart BuildImpl()
            {
                // With an origin the result comes from Copy, so Alter and any null procedure fall
                // back to the origin's values.
                if (this.Origin != null)
                    return this.Origin.Copy(this.procedure, this.CopyTrackerToken);
                try
                {
                    return HvEmit.Instance.AlterProcedureStart(this.procedure, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from HvEmit is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
