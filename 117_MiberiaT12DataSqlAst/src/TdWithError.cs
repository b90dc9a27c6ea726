/*
 * Represents a WITH ERROR clause as a syntax-tree node with two keyword children, With and Error,
 * that can also serve as a post-argument. The internal constructors check that both keywords are
 * non-null and then chain to protected constructors that only assign fields. The remaining
 * constructors build error nodes from a location or from unanalysed text. GetSlot and SlotCount
 * expose the two children in order. Copy and Replace rebuild the node through TdEmit, and the
 * Builder either copies an existing node or asks TdEmit for a new one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents a WITH ERROR
    /// </summary>
    public class TdWithError : SqlCompound, IT12DataAst, ISqlPostArgument
    {
        public readonly SqlKeyword With;
        public readonly SqlKeyword Error;
        public const string NodeName = "WithError";
        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken, so loading this type
        /// also initializes TdLanguageServices; each instance constructor only reads it into a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;

        static TdWithError()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #region Constructor
        /// <summary>
        /// A constructor initializer cannot run statements, so the check is folded into an
        /// argument. MemberValidation either throws or returns true, so the default branch is never
        /// taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWithError(SqlKeyword with, SqlKeyword error) :
            this(MemberValidation(with, error) ? with : default, error, 0)
        { }

        /// <summary>
        /// With is checked before Error, so when both are null the exception names only With.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword error)
        {
            string m = null;
            if (with == null)
                m = nameof(With);
            else if (error == null)
                m = nameof(Error);

            if (m != null)
                throw new ArgumentNullException(m, $"{nameof(TdWithError)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int gives this constructor a signature distinct from the validating overload.
        /// It assigns the fields without any check, and both the validating constructor and the
        /// Serializer reach it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithError(SqlKeyword with, SqlKeyword error, int __filler) :
            base(0)
        {
            _ = InitToken;
            this.With = with;
            this.Error = error;
        }
        /// <summary>
        /// Runs the same validation, but keeps the given source location and passes false to the
        /// base, so the node is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWithError(SqlKeyword with, SqlKeyword error, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(with, error) ? with : default, error)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithError(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword error) :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.With = with;
            this.Error = error;
        }
        #endregion

        #region Error support
        /// <summary>
        /// These error-node constructors leave With and Error unassigned. They build from a
        /// location with an explicit error flag, from a run of unanalysed atoms, or from a location
        /// that is always flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithError(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWithError(Sequence<PlainAtom> text) :
            base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWithError(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Builds a node representing a piece of text that could not be analyzed.
        /// </summary>
        /// <param name="node">The node representing an atom that is the source of the error.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithError(PlainAtom node) :
            base(node)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.WithError;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is With and 1 is Error; any other index, negatives included, throws, so this
            // must stay in step with SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Error);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Factory
        /// <summary>
        /// The NodeFactory is created on first read and cached in the factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdWithError, Builder> Factory => factory ?? (factory = new NodeFactory());
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         private class NodeFactory : Factory<TdWithError, Builder>
         {
             protected override TdWithError CreateErrorNode(ref LocationInfo location) => new TdWithError(ref location);
             protected override TdWithError CreateErrorNode(Sequence<PlainAtom> text) => new TdWithError(text);
             public override Builder CreateBuilder(TdWithError node) => new Builder(node);
         }
        private static NodeFactory factory;
        #endregion

        #region Copy
        /// <summary>
        /// Deep copy this ast and all children
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWithError Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds the node through TdEmit with the current keywords, then hands the new node
            // and the optional token source to TrackCopy.
            var newObject = TdEmit.Instance.CreateWithError(With, Error);
            TrackCopy(newObject, trackerTokenSource);
            return newObject;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Each child passes through the replacer context before TdEmit builds a new node, so this
        /// node's readonly fields stay unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateWithError(ctx.Apply(With), ctx.Apply(Error));
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #region Serializer
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<TdWithError>
         {
             public override long Key => uniqueKey;
             protected override void WriteChildren(TdWithError node, Zenletia.Common.Serialization.SerializerContext ctx)
             {
                ctx.Write(node.With);
                ctx.Write(node.Error);
             }
             protected override TdWithError CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
             {
                // Reads in the order WriteChildren wrote, With then Error; reordering either side
                // would swap the two keywords.
                return new TdWithError((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
             }
         }
         private const long uniqueKey = 639276723624348271;
        #endregion

        #region Builder
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         public class Builder : CompoundBuilder<TdWithError>
         {
             public Builder(TdWithError origin = null) : base(origin) { }

             public override int TypeId => TdConstants.WithError;

             protected override TdWithError BuildImpl()
             {
                // A builder made from an existing node returns a tracked copy of it. Otherwise
                // TdEmit builds a node from the collected comments, and any ArgumentNullException
                // is rethrown as a missing-member exception.
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                     return TdEmit.Instance.WithError(Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
         }
        #endregion
    }
}
