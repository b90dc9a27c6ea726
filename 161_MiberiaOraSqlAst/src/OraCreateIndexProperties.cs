/*
 * Defines a syntax-tree node for create-index properties, extending SqlCreateIndexProperties with
 * one required keyword child of type OraUniqueBitmapMultivalueKeyword. Validating internal
 * constructors reject a null keyword and then chain to protected constructors that store it, while
 * the remaining constructors build error nodes. Every constructor reads the static InitToken,
 * which the static constructor copies from OraLanguageServices. The keyword is exposed as slot 0,
 * and Copy, Replace and the nested Builder produce new nodes through OraEmit.Instance. The nested
 * Serializer writes the keyword and reads it back through the filler constructor.
 */
using System;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

// ***********************************************
//            AST generated file.
// ***********************************************
//            DON'T EDIT THIS FILE.
// ***********************************************

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraCreateIndexProperties : SqlCreateIndexProperties
    {
        /// <summary>
        /// The node's only child. It is readonly, so any change yields a new node through Copy,
        /// Replace or Builder.
        /// </summary>
        public readonly OraUniqueBitmapMultivalueKeyword Keyw;
        [ExcludeFromCodeCoverage]
        internal OraCreateIndexProperties(
                OraUniqueBitmapMultivalueKeyword keyw) : this(MemberValidation(keyw) ? keyw : default(OraUniqueBitmapMultivalueKeyword), 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraUniqueBitmapMultivalueKeyword keyw)
        {
            string memberName;

            // The member name is produced only when keyw is null, so the exception identifies
            // "Keyw". Otherwise the method returns true for use in constructor chaining.
            if ((memberName = keyw == null ? "Keyw" : null) != null)
            {
                throw new ArgumentNullException(memberName, "OraCreateIndexProperties must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexProperties(
                OraUniqueBitmapMultivalueKeyword keyw, int __filler) : base(0)
        {
            // The value is discarded. Reading InitToken touches this class's static field, whose
            // static constructor copies OraLanguageServices.InitToken, so that class's field has
            // been read before the node exists.
            var _ = InitToken;
            // This overload does not validate, so the Serializer can pass in whatever it reads.
            this.Keyw = keyw;
        }

        [ExcludeFromCodeCoverage]
        internal OraCreateIndexProperties(
                OraUniqueBitmapMultivalueKeyword keyw, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyw) ? keyw : default(OraUniqueBitmapMultivalueKeyword))
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexProperties(
                ref LocationInfo locationInfo, OraUniqueBitmapMultivalueKeyword keyw) : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.Keyw = keyw;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexProperties(
                ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexProperties(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexProperties(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateIndexProperties; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount of 1, and other indexes throw
            // ArgumentException.
            if (index == 0)
            {
                return slot.Fill(this.Keyw);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<OraCreateIndexProperties, Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }


        [ExcludeFromCodeCoverage]
        public OraCreateIndexProperties Copy(OraUniqueBitmapMultivalueKeyword keyw = default(OraUniqueBitmapMultivalueKeyword), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current keyword". For example, Copy() returns a new
            // node with the same Keyw, while Copy(k) swaps in k.
            var node = OraEmit.Instance.CreateCreateIndexProperties(keyw == null ? this.Keyw : keyw);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the keyword passed through the replacer context.
            return OraEmit.Instance.CreateCreateIndexProperties(
                    ctx.Apply(this.Keyw));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateIndexProperties, Builder>
        {
            protected override OraCreateIndexProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateIndexProperties(ref location);
            }

            protected override OraCreateIndexProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateIndexProperties(text);
            }

            public override Builder CreateBuilder(OraCreateIndexProperties node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraCreateIndexProperties>
        {
            /// <summary>
            /// Returns the class constant uniqueKey; WriteChildren and CreateObject must handle the
            /// keyword in the same order.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraCreateIndexProperties node, SerializerContext ctx)
            {
                ctx.Write(node.Keyw);
            }

            protected override OraCreateIndexProperties CreateObject(SerializerContext ctx)
            {
                // The cast expects the value read back to be the keyword written by WriteChildren;
                // an object of another type would make the cast throw.
                return new OraCreateIndexProperties((OraUniqueBitmapMultivalueKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateIndexProperties>
        {
            OraUniqueBitmapMultivalueKeyword keyw;
            public Builder(OraCreateIndexProperties origin = null) : base(origin)
            {
                if (origin != null)
                {

                    this.keyw = origin.Keyw;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateIndexProperties; }
            }

            public OraUniqueBitmapMultivalueKeyword Keyw
            {
                get { return this.keyw; }
                set
                {
                    // Null is refused only for a fresh node. With an origin, a null keyword
                    // reaches Copy, which then keeps the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyw value can't be null.");
                    }

                    this.keyw = value;
                    this.SetModified();

                }
            }

            protected override OraCreateIndexProperties BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the builder always produces a copy, passing the builder's
                    // keyword and its copy-tracker token.
                    return this.Origin.Copy(this.keyw, this.CopyTrackerToken);
                }
                else
                {
                    // Without an origin, an unset keyword surfaces as ArgumentNullException, which
                    // the base class turns into its missing-member exception.
                    try
                    {
                        var emit = OraEmit.Instance;

                        return emit.CreateIndexProperties(
                                this.keyw);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw base.GetMissingMemberException(e);
                    }
                }
            }
        }

        #region Static Members

        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        static readonly Nil InitToken;

        static OraCreateIndexProperties()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #endregion
        public const string NodeName = "CreateIndexProperties";
        static NodeFactory factory;
        const long uniqueKey = 639276723779880094L;
    }
}
