/*
 * Holds an immutable syntax-tree node made of a PyPunctuator stored as Lpar, a
 * PyImportFromAsNames, an optional PyComma and a PyPunctuator stored as Rpar. The internal
 * constructors null-check the required members through MemberValidation and then hand off to
 * protected constructors that only assign the readonly fields. The nested Serializer writes the
 * four children in slot order and rebuilds a node by reading them back in that same order. Copy,
 * Replace and the nested Builder make new nodes through PyEmit.Instance rather than changing this
 * one. GetName and GetNames delegate to the wrapped names node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyImportFromAsNamesPSeq: PyImportFromTargets
{
    
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused on every later read.
        /// </summary>
        private static Factory496 factory;
        /// <exclude/>
        /// Determines the provenance of this type of AST node.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyImportFromAsNamesPSeq, Builder> Factory {
            get { return factory ?? (factory = new Factory496()); }
        }

        /// <exclude/>
        [System.ComponentModel.Composition.ExportAttribute(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyImportFromAsNamesPSeq> {

            /// <summary>
            /// Identifies this node type to the serializer; PyImportFromAsStar uses a different
            /// constant, so the two types' records can be told apart.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

        
            /// <summary>
            /// The write order Lpar, ImportFromAsNames, Comma, Rpar must match the read order in
            /// CreateObject. The comma goes through Option's own Serialize, paired with
            /// Option&lt;PyComma&gt;.Read, so an absent comma round-trips as empty.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsNamesPSeq node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Lpar);
                ctx.Write(node.ImportFromAsNames);
                node.Comma.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// The trailing 0 selects the filler constructor, which assigns fields without running
            /// MemberValidation and without location info.
            /// </summary>
            protected override PyImportFromAsNamesPSeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new PyImportFromAsNamesPSeq(
                    (PyPunctuator)ctx.Read(), 
                    (PyImportFromAsNames)ctx.Read(), 
                    Option<PyComma>.Read(ctx), 
                    (PyPunctuator)ctx.Read(), 
                    0/*filler*/);
            }
        }

        /// <exclude/>
        private const long uniqueKey = 638309936253367480;

        /// <exclude/>
        public readonly PyPunctuator Lpar;
        /// <exclude/>
        public readonly PyImportFromAsNames ImportFromAsNames;
        /// <exclude/>
        public readonly Option<PyComma> Comma;
        /// <exclude/>
        public readonly PyPunctuator Rpar;
        /// <exclude/>
        public const string NodeName = "ImportFromAsNamesPSeq";

        //ConstructorNode
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar) 
            : this(MemberValidation(lpar , importFromAsNames , rpar )? lpar: null , importFromAsNames , comma , rpar, 0) {
        }
        /// <summary>
        /// Checks Lpar, then ImportFromAsNames, then Rpar, and reports only the first null one: if
        /// both lpar and rpar are null, the exception names "Lpar". Comma is an Option and is not
        /// checked. It returns true only so that the constructor initializers can call it inside a
        /// ternary; the false branch there is never taken, because the method either throws or
        /// returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, PyPunctuator rpar) {
            string paramName = (lpar == null ? "Lpar": (importFromAsNames == null ? "ImportFromAsNames": (rpar == null ? "Rpar": null)));
            if (paramName != null) {
                throw new System.ArgumentNullException(paramName, "PyImportFromAsNamesPSeq must not contain null members.");
            }
            return true;
        }

        //Constructor token filler
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar, int __filler) 
            : base(0)
        {
            // All fields are readonly, so a built node never changes; Copy and Replace return new
            // nodes instead.
            this.Lpar = lpar;
            this.ImportFromAsNames = importFromAsNames;
            this.Comma = comma;
            this.Rpar = rpar;
        }

        //ConstructorNode
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(lpar , importFromAsNames , rpar )? lpar: null , importFromAsNames , comma , rpar) {
        }

        //constructor location
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(ref LocationInfo locationInfo, PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar) 
            : base(ref locationInfo, false)
        {
            // The false passed to base is the same flag that the error constructors pass as
            // isError, so this builds a normal node carrying location info.
            this.Lpar = lpar;
            this.ImportFromAsNames = importFromAsNames;
            this.Comma = comma;
            this.Rpar = rpar;
        }


        //error constructor location
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo,isError) {
        }

        //error constructor token sequence
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNamesPSeq(Sequence<PlainAtom> text) : 
            base(text){
        }

        //error constructor
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsNamesPSeq(ref LocationInfo locationInfo) 
            :base(ref locationInfo, true) {
        }

        //private constructor
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsNamesPSeq(PlainAtom node) : base(node) {
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ImportFromAsNamesPSeq;

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot indexes 0 to 3 follow the serializer order and agree with SlotCount 4.
            // Comma.Fill lets the Option fill the slot, whether or not a comma is present. Any
            // other index throws ArgumentException.
            return index switch {
                0 => slot.Fill(Lpar),
                1 => slot.Fill(ImportFromAsNames),
                2 => Comma.Fill(ref slot),
                3 => slot.Fill(Rpar),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        //Derived Reconstructor
        /// <summary>Creates a copy of this node.</summary>
        /// <param name="importFromAsNames"> importFromAsNames. </param>
        /// <param name="comma"> comma. </param>
        /// <returns>A new instance of the current node with modified properties. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsNamesPSeq Copy(PyImportFromAsNames importFromAsNames = default, bool? comma = default, ICopyTrackerTokenSource trackerTokenSource=null) {
            // Lpar and Rpar are always reused. A null importFromAsNames keeps the current names
            // node. A null comma keeps the current Comma, true emits a fresh comma through
            // PyEmit.Instance.Comma(), and false gives Option.Empty. For example, Copy(comma:
            // false) returns the same names without a trailing comma.
            var copy = PyEmit.Instance.CreateImportFromAsNamesPSeq(
                Lpar, 
                importFromAsNames == null ? ImportFromAsNames: importFromAsNames,
                comma.HasValue ? (comma.Value? PyEmit.Instance.Comma() : Option.Empty) : Comma,
                Rpar);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, this runs every child through ctx.Apply, including the two punctuators
            // and the optional comma.
            return PyEmit.Instance.CreateImportFromAsNamesPSeq(
                ctx.Apply(Lpar),
                ctx.Apply(ImportFromAsNames),
                ctx.Apply(Comma),
                ctx.Apply(Rpar));
        }

        /// <exclude/>
        public override string GetName() {
            // Delegates to the wrapped names node, which holds the actual imported names.
            return this.ImportFromAsNames.GetName();
        }
        public override string[] GetNames() {
            return this.ImportFromAsNames.GetNames();
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory496 : Zenletia.Common.AST.Factory<PyImportFromAsNamesPSeq, Builder> {
            /// <exclude/>
            protected override PyImportFromAsNamesPSeq CreateErrorNode(ref LocationInfo location) {
                // Both CreateErrorNode overloads go through the error constructors, so the nodes
                // they return are marked as errors and carry no members.
                return new PyImportFromAsNamesPSeq(ref location);
            }
            /// <exclude/>
            protected override PyImportFromAsNamesPSeq CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyImportFromAsNamesPSeq(text);
            }
            /// <exclude/>
            public override Builder CreateBuilder(PyImportFromAsNamesPSeq node) {
                return new Builder(node);
            }
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyImportFromAsNamesPSeq> {
		/// <summary>
		/// Holds either a finished names node or a nested builder for it. BuildImpl prefers the
		/// nested builder's result when one is set.
		/// </summary>
		private BaseBuilder.Member<Python.AST.PyImportFromAsNames> importFromAsNames;
		/// <summary>
		/// Null means "keep what the origin has" when Copy is used; true or false force a comma to
		/// be present or absent.
		/// </summary>
		private bool? comma;

		/// <exclude/>
            public Builder(PyImportFromAsNamesPSeq origin = null) : base (origin){
                if (origin != null) {
				this.importFromAsNames.Value = origin.ImportFromAsNames;
				// In this branch the cast value is always true. When the origin has no comma, the
				// field stays null, which Copy treats as keeping the origin's empty comma, so the
				// effect is the same as false.
				this.comma = origin.Comma.HasValue? (bool?) origin.Comma.HasValue: default;  
		}}

            /// <exclude/>
            public override int TypeId {
                get { return PyConstants.ImportFromAsNamesPSeq; }
            }

		/// <summary>
		/// Value of ImportFromAsNames for <see cref="PyImportFromAsNamesPSeq.ImportFromAsNames"/>.
		/// </summary>
				/// <summary>
			/// Type of ImportFromAsNames for <see cref="PyImportFromAsNamesPSeq.ImportFromAsNames"/>.
			/// </summary>
			public Python.AST.PyImportFromAsNames ImportFromAsNames {
			get { return this.importFromAsNames.Value; }
			// Null is rejected here, so the names member can only be emptied by never setting it.
			set { this.importFromAsNames.SetValue(value ?? throw new System.ArgumentNullException("value", "ImportFromAsNames value can't be null."), this); }
		}
		/// <exclude/>
		public TBuilder GetImportFromAsNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Python.AST.PyImportFromAsNames
			where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Python.AST.PyImportFromAsNames, TNode, TBuilder>(factory, ref this.importFromAsNames);
		}
			
		/// <exclude/>
		public Python.AST.PyImportFromAsNames.Builder GetImportFromAsNamesBuilder() { return this.GetImportFromAsNamesBuilder(Python.AST.PyImportFromAsNames.Factory); }

		/// <exclude/>
		public void SetImportFromAsNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Python.AST.PyImportFromAsNames { 
			this.importFromAsNames.SetBuilder(builder, this);
		}

		/// <exclude/>
		public Zenletia.Common.AST.MemberProxy<Python.AST.PyImportFromAsNames> GetImportFromAsNamesSlot() { 
			// The static lambda returns the field by ref, so the proxy reads and writes this
			// builder's own member rather than a copy of it.
			return CreateMemberProxy(this, static (builder) => ref builder.importFromAsNames);
		}
			/// <summary>
		/// Value of Comma for <see cref="PyImportFromAsNamesPSeq.Comma"/>.
		/// </summary>
		public bool? Comma {
			get { return this.comma; }
			// Marks the builder modified; the null, true and false values mean what they mean for
			// Copy's comma argument.
			set { this.comma = value; this.SetModified(); }
		}

		/// <exclude/>
		protected override PyImportFromAsNamesPSeq BuildImpl() {
			// With an origin, the node is rebuilt by Copy, which keeps the origin's punctuators;
			// the builder's Comments are used only on the path without an origin.
			if (this.Origin != null) {
				return this.Origin.Copy(importFromAsNames:this.importFromAsNames.Builder?.Build() ?? this.importFromAsNames.Value, comma:this.comma, trackerTokenSource:this.CopyTrackerToken);
			}
			try {
				return PyEmit.Instance.ImportFromAsNamesPSeq(importFromAsNames:this.importFromAsNames.Builder?.Build() ?? this.importFromAsNames.Value, comma:this.comma, comments:this.Comments);
			}
			catch (System.ArgumentNullException ex) {
				// An ArgumentNullException raised while emitting, such as when the names member
				// was never supplied, is rethrown as whatever GetMissingMemberException returns
				// for it.
				throw this.GetMissingMemberException(ex);
			}
		}}
    }
}
