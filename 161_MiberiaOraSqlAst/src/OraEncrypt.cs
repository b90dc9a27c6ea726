using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <para>An ENCRYPT column is encrypted as the column data is stored on disk. Oracle Database encrypts a column with a completely different algorithm than the one used for Transparent Data Encryption (TDE) tablespace encryption. However, TDE encryption and TDE column encryption can be used simultaneously.</para>
    /// <para>You can specify the encryption algorithm and the length of the encryption key. The key is derived from the password that you specify for encrypted_table_passwords. Encryption does not increase the length that is used to store the data.</para>
    /// <para>The encrypted column cannot be used in foreign key constraints. This restriction applies only to encrypted columns (ENCRYPT). It does not apply to columns in tablespaces that have been encrypted with tablespace encryption.</para>
    /// </summary>
    public class OraEncrypt : OraStorageClauseItem
    {

        public readonly OraKeyword Encrypt;

        public const string NodeName = "Encrypt";

        /// <summary>
        /// Identifies this node type to its serializer. It must stay distinct from the other node
        /// keys, because stored data is matched to this class by this value.
        /// </summary>
        private const long uniqueKey = 639276723778395427L;

        /// <summary>
        /// Validation runs in the constructor initializer, so a null encrypt throws before the base
        /// constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraEncrypt (OraKeyword encrypt)
              : this ((MemberValidation(encrypt) ? encrypt : null), 0)
        {  
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword encrypt)
        {
            // The exception names the parameter with the NodeName value, "Encrypt", which matches
            // the field name.
            var param = (encrypt == null) ? NodeName :
                null; // if none of the conditions above met, there is no error
            if (param != null)
                throw new ArgumentNullException(param, "OraEncrypt must not contain null members.");
            return true;
        }
        /// <summary>
        /// Stores the member without validation, and the serializer uses this path. The int
        /// parameter only separates this overload from the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraEncrypt (OraKeyword encrypt, int __filler)
              : base(0)
        {
            this.Encrypt = encrypt;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraEncrypt (OraKeyword encrypt, ref LocationInfo locationInfo)
              : this (ref locationInfo, (MemberValidation(encrypt) ? encrypt : null))
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraEncrypt (ref LocationInfo locationInfo, OraKeyword encrypt)
              : base(ref locationInfo, false)
        {
            this.Encrypt = encrypt;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraEncrypt (ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraEncrypt(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Error node: the error flag goes to the base class as true, and Encrypt stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraEncrypt(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraEncrypt(PlainAtom node) 
        : base(node) 
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { 
            get { return OraConstants.Encrypt; } 
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only slot 0 exists. Any other index throws, in line with SlotCount 1.
            if (index == 0)
                return slot.Fill(Encrypt);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraEncrypt, Builder> Factory
        {
            get
            {
                // The factory is created on the first access and reused after that.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Plain Implementation Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraEncrypt, Builder>
        {
            #region implemented abstract members of Factory
            protected override OraEncrypt CreateErrorNode(ref LocationInfo location) {
               return new OraEncrypt(ref location);
            }
            protected override OraEncrypt CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraEncrypt(text);
            }
            public override Builder CreateBuilder(OraEncrypt node) {
                return (new Builder(node));
            }

        #endregion   
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraEncrypt>
        {
            public override long Key { get { return OraEncrypt.uniqueKey; } }

            protected override void WriteChildren(OraEncrypt node, SerializerContext ctx)
            {
                ctx.Write(node.Encrypt);
            }

            protected override OraEncrypt CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren.
                return new OraEncrypt((OraKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraEncrypt>
        {
            /// <summary>
            /// This node has no settable members, so the builder only carries origin and comments.
            /// </summary>
            public Builder(OraEncrypt origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.Encrypt; } }

            protected override OraEncrypt BuildImpl()
            {
                // With an origin, the build is a tracked copy of the existing Encrypt keyword.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.Encrypt(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by OraEmit is rethrown as a missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        /// <param name="trackerTokenSource">Keeps track of the copies performed from an AST (abstract syntax tree).</param>
        /// <seealso cref="Artinsoft.Common.Tools.CopyTracker"/>   
        /// <returns>An accurate copy of the node calling the method along with information of where it comes from.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraEncrypt Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy keeps this node's Encrypt keyword, and the copy is recorded with TrackCopy.
            var _0_node = OraEmit.Instance.CreateEncrypt(Encrypt);
            this.TrackCopy(_0_node, trackerTokenSource);
            return _0_node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Rebuilds the node from the rewritten keyword.
          return OraEmit.Instance.CreateEncrypt(ctx.Apply(this.Encrypt));
        }
    }
}
