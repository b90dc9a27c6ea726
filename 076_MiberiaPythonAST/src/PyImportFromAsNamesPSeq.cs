/*
 * Represents a parenthesised list of import-from names as an immutable node with four children: an
 * opening punctuator, the names, an optional trailing comma and a closing punctuator. The
 * validating constructors check that the three required children are non-null before any field is
 * set. The deserializer instead uses a constructor with a filler argument, which assigns the
 * fields without that check. Tree walkers reach the children through GetSlot in a fixed order from
 * 0 to 3, and the serializer repeats that order when writing and reading. Changes go through Copy,
 * Replace or the nested Builder, which hands an existing node to Copy or otherwise asks PyEmit for
 * a new one.
 */
using Zenletia.Common.AST;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    public class PyImportFromAsNamesPSeq : PyImportFromTargets
    {   
        public const string NodeName = "ImportFromAsNamesPSeq";
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 637782859909929731L;

    #region Factories

        /// <summary>
        /// Makes error nodes either from a source location or from raw text, and wraps an existing
        /// node in a Builder for editing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyImportFromAsNamesPSeq, Builder>
        {
            protected override PyImportFromAsNamesPSeq CreateErrorNode(ref LocationInfo location) => new PyImportFromAsNamesPSeq(ref location);
            protected override PyImportFromAsNamesPSeq CreateErrorNode(Sequence<PlainAtom> text) => new PyImportFromAsNamesPSeq(text);

            public override Builder CreateBuilder(PyImportFromAsNamesPSeq node) => new Builder(node);
        }

    #endregion

    #region Properties


        public readonly PyPunctuator Lpar;
        public readonly PyImportFromAsNames ImportFromAsNames;
        /// <summary>
        /// Empty when the list has no trailing comma. GetSlot, Copy and the serializer all go
        /// through the Option rather than testing for null.
        /// </summary>
        public readonly Option<PyComma> Comma;
        public readonly PyPunctuator Rpar;

    #endregion
        
    #region Constructors
        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so a null child
        /// throws before the base constructor runs. The ternary always yields lpar, because
        /// validation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar)
            : this(MemberValidation(lpar, importFromAsNames, rpar) ? lpar : null, importFromAsNames, comma, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, PyPunctuator rpar)
        {
            // Checks run in the order Lpar, ImportFromAsNames, Rpar and report only the first null
            // one, so when both Lpar and Rpar are null the exception names Lpar. Comma is not
            // checked, since an empty Option is a valid value.
            var parameter = lpar == null ? "Lpar" : importFromAsNames == null ? "ImportFromAsNames" : rpar == null ? "Rpar" : null;
            if (parameter != null)
                throw new System.ArgumentNullException(parameter, "PyImportFromAsNamesPSeq must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int argument only tells this overload apart from the validating one with the same
        /// four children, and its value is ignored. The deserializer calls this overload, so no
        /// null check runs on that path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            ImportFromAsNames = importFromAsNames;
            Comma = comma;
            Rpar = rpar;

        }
        
        // 1-level constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, importFromAsNames, rpar) ? lpar : null, importFromAsNames, comma, rpar)
        {
        }

        /// <summary>
        /// Stores the children together with a source location and passes false, marking the node
        /// as not an error, whereas the location-only constructor passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(ref LocationInfo locationInfo, PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            ImportFromAsNames = importFromAsNames;
            Comma = comma;
            Rpar = rpar;

        }
        
        // 0-level constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNamesPSeq(Sequence<PlainAtom> text) : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNamesPSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(PlainAtom node) : base(node) { }
    #endregion

    #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ImportFromAsNamesPSeq;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order: 0 is Lpar, 1 the names, 2 the comma, 3 Rpar.
            // SlotCount has to stay in step with this switch.
            switch (index)
            {
            case 0:
                return slot.Fill(Lpar);
            case 1:
                return slot.Fill(ImportFromAsNames);
            case 2:
                // The Option fills the slot through its own Fill, since there may be no comma node
                // to pass to slot.Fill.
                return Comma.Fill(ref slot);
            case 3:
                return slot.Fill(Rpar);
            // Any index outside 0 to 3 throws ArgumentException.
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
    #endregion
    #region AST.Factory methods
        /// <summary>
        /// Lazily creates the single NodeFactory and keeps it in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyImportFromAsNamesPSeq, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Lpar and Rpar are always reused from this node, so only the names and the comma can
        /// change. A null importFromAsNames keeps the current names. For comma, null keeps the
        /// existing Option, true creates a new comma with default comments, and false leaves it
        /// empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsNamesPSeq Copy(PyImportFromAsNames importFromAsNames = null, bool? comma = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateImportFromAsNamesPSeq(Lpar, importFromAsNames ?? ImportFromAsNames, comma == null ? Comma : (bool)comma ? (Option<PyComma>)PyEmit.Instance.Comma(default(Comments)) : Option.Empty, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs every child, including the optional comma, through the context and builds a new
        /// node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
             return PyEmit.Instance.CreateImportFromAsNamesPSeq(
                /* Lpar: */ ctx.Apply(Lpar),
                /* ImportFromAsNames: */ ctx.Apply(ImportFromAsNames),
                /* Comma: */ ctx.Apply(Comma),
                /* Rpar: */ ctx.Apply(Rpar)
            );
        }
    #endregion
    #region Serializer

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromAsNamesPSeq>
        {
            public override long Key { get { return PyImportFromAsNamesPSeq.uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsNamesPSeq node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.ImportFromAsNames);
                node.Comma.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PyImportFromAsNamesPSeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized children bypass MemberValidation.
                var result = new PyImportFromAsNamesPSeq(
                (PyPunctuator)ctx.Read(),
                /* ImportFromAsNames: */ (PyImportFromAsNames)ctx.Read(),
                /* Comma: */ Option<PyComma>.Read(ctx),
                /* Rpar: */ (PyPunctuator)ctx.Read(),
                0);
                return result;
            }
        }

    #endregion

    #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsNamesPSeq>
        {
            /// <summary>
            /// Starts from the origin's names. The comma flag stays null unless the origin already
            /// has a comma, in which case it becomes true. Lpar and Rpar are not held by the
            /// builder, so they come back only through Origin.Copy.
            /// </summary>
            public Builder(PyImportFromAsNamesPSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    importFromAsNames.Value = origin.ImportFromAsNames;
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                }
            }
            public override int TypeId => PyConstants.ImportFromAsNamesPSeq;

            public PyImportFromAsNames ImportFromAsNames 
            { 
                get => importFromAsNames.Value;
                // Rejects null so that the builder never stores a missing names value through this
                // setter.
                set => importFromAsNames.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ImportFromAsNames value can't be null."), this);
            }
            /// <summary>
            /// Gets a nested builder for the names from the given factory and keeps it in
            /// importFromAsNames, so BuildImpl builds it in preference to the plain value.
            /// </summary>
            public TBuilder GetImportFromAsNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyImportFromAsNames where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref importFromAsNames);
            public PyImportFromAsNames.Builder GetImportFromAsNamesBuilder() => GetImportFromAsNamesBuilder(PyImportFromAsNames.Factory);
            public void SetImportFromAsNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyImportFromAsNames => importFromAsNames.SetBuilder(builder, this);
            /// <summary>
            /// Gives ref access to the importFromAsNames field through a static lambda, so the
            /// proxy works on the builder's own member.
            /// </summary>
            public MemberProxy<PyImportFromAsNames> GetImportFromAsNamesSlot() => CreateMemberProxy<Builder, PyImportFromAsNames>(this, static (Builder builder) => ref builder.importFromAsNames);

            private Member<PyImportFromAsNames> importFromAsNames;
            /// <summary>
            /// Null means keep the origin's comma, or pass null to PyEmit when there is no origin;
            /// true and false ask for a comma to be present or absent. Setting it also calls
            /// SetModified.
            /// </summary>
            public bool? Comma 
            { 
                get => comma; 
                set 
                { 
                    comma = value; 
                    SetModified(); 
                } 
            }
            private bool? comma;
            /// <summary>
            /// A nested names builder, when set, wins over the stored value. If the origin has a
            /// comma and the flag is still true, null is passed so Copy keeps the existing comma
            /// rather than making a new one. For example, an origin with a comma and the flag set
            /// to false gives Copy false and an empty comma. Without an origin, PyEmit builds the
            /// node from the names, the flag and Comments, and any ArgumentNullException is
            /// converted through GetMissingMemberException.
            /// </summary>
            protected override PyImportFromAsNamesPSeq BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(importFromAsNames.Builder?.Build() ?? importFromAsNames.Value, comma == true && Origin.Comma.HasValue ? null : comma, CopyTrackerToken);
                else try
                {
                    return PyEmit.Instance.ImportFromAsNamesPSeq(
                        importFromAsNames.Builder?.Build() ?? importFromAsNames.Value,
                        comma,
                        Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }    
    #endregion
    }
}
