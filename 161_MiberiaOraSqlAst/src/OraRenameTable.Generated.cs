/*
 * Models the rename-table clause of an Ora ALTER TABLE as an immutable syntax node with three
 * required children: the RENAME keyword, the TO keyword and the new table name. Nodes come from
 * the validating internal constructors, from Copy and Replace, which pass the children to
 * OraEmit.Instance, or from the nested Builder. The Builder's BuildImpl either copies an origin
 * node or asks OraEmit for a fresh one. GetSlot and SlotCount expose the children by index to the
 * shared AST base, and the nested Serializer writes and reads them in one fixed order.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
    public class OraRenameTable : OraAlterTableProperties {
        public readonly SqlKeyword Rename;
        public readonly SqlKeyword To;
        public readonly SqlName NewName;
        public const String NodeName = "RenameTable";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Key by the nested Serializer, which tags this node type in serialized data.
        /// </summary>
        private const Int64 uniqueKey = 639276723778290477;
        
        /// <summary>
        /// Validation runs inside the this(...) argument list, so a null member throws before any
        /// base constructor runs. MemberValidation only ever returns true, so rename reaches the
        /// filler overload unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRenameTable(SqlKeyword rename, SqlKeyword to, SqlName newName)
                :this(MemberValidation(rename, to, newName) ? rename : null, to, newName, 0) { 
        }
        
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword rename, SqlKeyword to, SqlName newName) {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, rename set with to and newName both null gives memberName "To".
            string memberName = (rename == null ? "Rename" : (to == null ? "To" : (newName == null ? "NewName" : null)));
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraRenameTable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The Int32 parameter only gives this overload a signature distinct from the validating
        /// one. The Serializer calls it directly when rebuilding a node from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRenameTable(SqlKeyword rename, SqlKeyword to, SqlName newName, Int32 __filler)
                : base(0) {
            this.Rename = rename;
            this.To = to;
            this.NewName = newName;
        }
        
        /// <summary>
        /// Validates the same way as the first internal constructor, then keeps the source
        /// location; isError false marks the node as well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRenameTable(SqlKeyword rename, SqlKeyword to, SqlName newName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, to, newName) ? rename : null, to, newName) { 
        }
        
        [ExcludeFromCodeCoverage]
        protected OraRenameTable(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword to, SqlName newName)
                : base(ref locationInfo, false) {
            this.Rename = rename;
            this.To = to;
            this.NewName = newName;
        }
        
        /// <summary>
        /// Members are not assigned here, so they stay null whatever isError says.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRenameTable(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Error node built from raw text; the three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRenameTable(Sequence<PlainAtom> text)
                : base(text) {
        }
        
        /// <summary>
        /// Error node with only a location: isError true is passed to the base, and the members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRenameTable(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraRenameTable(PlainAtom node)
                : base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType {
            get {
                return OraConstants.RenameTable;
            }
        }
        
        /// <summary>
        /// Indexes follow declaration order (0 Rename, 1 To, 2 NewName) and must agree with
        /// SlotCount; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Rename);
                case 1:
                    return slot.Fill(this.To);
                case 2:
                    return slot.Fill(this.NewName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount {
            get {
                return 3;
            }
	    }
      
        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraRenameTable, OraRenameTable.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Only NewName can be replaced, and passing null keeps the current name, so a copy can
        /// never clear it. Both keywords are reused from this node. The new node and the optional
        /// tracker source are then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRenameTable Copy(SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateRenameTable(this.Rename, this.To, newName?? this.NewName);
            TrackCopy(result, trackerTokenSource);
          	return result;
        }

        /// <summary>
        /// ctx.Apply runs on each child in slot order, and OraEmit builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateRenameTable(ctx.Apply(this.Rename), ctx.Apply(this.To), ctx.Apply(this.NewName));
        }

        
        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRenameTable, OraRenameTable.Builder> {

            protected override OraRenameTable CreateErrorNode(ref LocationInfo location) {
                return new OraRenameTable(ref location);
            }

            protected override OraRenameTable CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRenameTable(text);
            }

            public override OraRenameTable.Builder CreateBuilder(OraRenameTable node) {
                return new OraRenameTable.Builder(node);
            }
        }
      
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate)) ]
        internal class Serializer : CompoundSerializer<OraRenameTable> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order Rename, To, NewName must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraRenameTable node, SerializerContext ctx) {
                ctx.Write(node.Rename);
                ctx.Write(node.To);
                ctx.Write(node.NewName);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls take the children back
            /// in the order WriteChildren wrote them.
            /// </summary>
            protected override OraRenameTable CreateObject(SerializerContext ctx) {
                return new OraRenameTable((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), (SqlName)(ctx.Read()), 0);
            }
        }       

        /// <summary>
        /// <para>RenameTable: Builder </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRenameTable> {
            
            /// <summary>
            /// NewName is the only member the builder holds. The keywords come from the origin on a
            /// copy, or from OraEmit on a fresh build.
            /// </summary>
            private BaseBuilder.Member<SqlName> newName;
            
            /// <summary>
            /// <para>RenameTable.</para>
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(OraRenameTable origin = null)
                        : base(origin) {
                if (origin != null) {
                    this.newName.Value = origin.NewName;
                }
            }
            
            public override Int32 TypeId {
                get {
                    return OraConstants.RenameTable;
                }
            }
            /// <value>
            /// <para>NewName</para>
            /// </value>
            public SqlName NewName { 
                get {
                    return this.newName.Value;
                }
                
                set {
                    // Null is rejected at once with an ArgumentNullException naming "value".
                    this.newName.SetValue(value ?? throw new ArgumentNullException("value", "NewName value can't be null."), this);
                }
            }
            /// <summary>
            /// <para> Gets a Builder for NewName</para>
            /// </summary>
            /// <returns>
            ///	<para>A Builder for the value of NewName if exists,</para>
            ///	<para>otherwise null</para>
            /// </returns>
            /// <typeparam name="TNode">The node type from factory.</typeparam>
            /// <typeparam name="TBuilder">The builder type from factory.</typeparam>
            /// <param name="factory">The factory.</param>
            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : SqlName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.newName);
            }

            /// <summary>
            /// <para> Sets the builder for NewName</para>
            /// </summary>
            /// <param name="builder">The builder for NewName.</param>
            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.newName.SetBuilder(builder, this);
            }

            /// <summary>
            /// <para>Gets a the slot for NewName</para>
            /// </summary>
            /// <returns>MemberProxy to set and get a NewName</returns>
            public MemberProxy<SqlName> GetNewNameSlot() {
                return CreateMemberProxy(this, m => ref m.newName);
            }

            /// <summary>
            /// With an origin, BuildImpl copies it and replaces only NewName. Without one, OraEmit
            /// creates the node with the builder's Comments, and any ArgumentNullException it
            /// throws is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraRenameTable BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.newName.GetValue(), this.CopyTrackerToken);
                }
                try {
                	return OraEmit.Instance.RenameTable(this.newName.GetValue(), this.Comments);
                } catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
