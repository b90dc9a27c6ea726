/*
 * Represents the DB2 using-specification value made of the VCAT keyword followed by a catalog
 * name, as an immutable tree node with two children. Internal constructors reject null children
 * and then chain to protected constructors that store them. Error constructors produce nodes
 * without children. The nested Builder, Copy and Replace rebuild nodes through Db2Emit.Instance,
 * and the serializer writes and reads both children in slot order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{                    
    ///<summary>
    /// Grammar production:
    /// <para>
    /// db2-vcat-catalog-name
    /// 		: 'VCAT' sql-catalog-name
    /// 		;
    /// </para> 
    ///</summary>
    public class Db2VcatCatalogName : Db2UsingSpecificationValue
    {                                                                        
        public readonly Db2Keyword VCAT;
        public readonly Miberia.AnsiSql.AST.SqlName CatalogName;
        /// <summary>
        /// MemberValidation runs in the initializer and throws on a null child before anything is
        /// stored; otherwise it returns true, so vCAT passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2VcatCatalogName( Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName) : 
		                                                          this(MemberValidation(vCAT, catalogName)?vCAT:null, catalogName, 0)
		                                                          { }
        /// <summary>
        /// VCAT is checked first, so when both children are null the reported parameter is "VCAT".
        /// </summary>
        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName)
		{
		   	string paramName = vCAT == null?"VCAT":catalogName == null?"CatalogName":null;
		   	if(paramName != null) 
		   		throw new System.ArgumentNullException(paramName, "Db2VcatCatalogName must not contain null members.");
		   	return true;
		   	
		}        
        /// <summary>
        /// Stores children unchecked. Both the validating constructor and the serializer reach this
        /// overload; the int argument only selects it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2VcatCatalogName( Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName, int __filler ) : base(0) 
        { 
            VCAT = vCAT;
            CatalogName = catalogName;
        }

        /// <summary>
        /// Location-preserving variant: it validates first, then stores the children and passes the
        /// location to the base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2VcatCatalogName( Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName, 
                                                          ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this( ref locationInfo, MemberValidation(vCAT, catalogName)?vCAT:null, catalogName) {          }  

        [ExcludeFromCodeCoverage]
        protected Db2VcatCatalogName( ref Zenletia.Common.AST.LocationInfo locationInfo,
                           Db2Keyword vCAT, Miberia.AnsiSql.AST.SqlName catalogName) : 
            base(ref locationInfo, false)
        {             
            VCAT = vCAT;
            CatalogName = catalogName;
        }
        /// <summary>
        /// These constructors build error nodes that assign no children, leaving VCAT and
        /// CatalogName null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2VcatCatalogName( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal Db2VcatCatalogName( Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal Db2VcatCatalogName( ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected Db2VcatCatalogName( PlainAtom node ) : base(node)
        { }

        /// <summary>
        /// Built on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2VcatCatalogName, Db2VcatCatalogName.Builder> Factory { get { return factory ?? (factory = new Db2VcatCatalogName.NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.VcatCatalogName; } }
        public const string NodeName = "VcatCatalogName";

        /// <summary>
        /// Slot 0 holds the VCAT keyword and slot 1 the catalog name, matching SlotCount; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Zenletia.Common.AST.Slot slot)
		{
			if(0 == index)
				return slot.Fill(VCAT);
			if(1 == index)
				return slot.Fill(CatalogName);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #region Auto generated node's builder code

        /// <summary>
        /// The builder tracks only the catalog name; VCAT has no builder member and is carried over
        /// from the origin node when rebuilding through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2VcatCatalogName>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> catalogName;

            [ExcludeFromCodeCoverage]
            public Builder( Db2VcatCatalogName origin = null) : base( origin)
            {
                if( origin != null) {
                    catalogName.Value = origin.CatalogName;
                }
            }

            public override int TypeId { get { return Db2Constants.VcatCatalogName; } }

            public Miberia.AnsiSql.AST.SqlName CatalogName {
                  get {
                        return catalogName.Value;
                  } 
                  // Null is refused here, so a missing catalog name can only come from never
                  // assigning one.
                  set {          
                        catalogName.SetValue(value ?? throw new ArgumentNullException("value", "CatalogName value can't be null."), this);
                  }
            }

            /// <summary>
            /// Callers pass the factory for the SqlName subtype they want, and the member is handed
            /// over by ref so the base call works on this builder's field directly.
            /// </summary>
            public TBuilder GetCatalogNameBuilder<TNode, TBuilder>( Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
               return GetBuilder( factory, ref catalogName);
            }

            public void SetCatalogNameBuilder<TNode>( Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName {
                 catalogName.SetBuilder( builder, this);
            }

            /// <summary>
            /// The lambda yields a ref to the catalogName field of the builder it receives, tying
            /// the proxy to that field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetCatalogNameSlot() { 
                return CreateMemberProxy( this, 
                    catalogName1 => ref catalogName1.catalogName ); 
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy with CopyTrackerToken, which keeps
            /// the origin's VCAT keyword. Otherwise Db2Emit builds a new node with the builder's
            /// Comments, and an ArgumentNullException is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override Db2VcatCatalogName BuildImpl() {
                if( Origin != null) {
                    return Origin.Copy( catalogName.GetValue(), CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.VcatCatalogName( catalogName.GetValue(), Comments);
                }
                catch( ArgumentNullException exc) {
                    throw GetMissingMemberException( exc);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2VcatCatalogName, Db2VcatCatalogName.Builder> {
            protected override Db2VcatCatalogName CreateErrorNode( ref Zenletia.Common.AST.LocationInfo location) {
                return new Db2VcatCatalogName( ref location);
            }
            protected override Db2VcatCatalogName CreateErrorNode( Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new Db2VcatCatalogName( text);
            }

            public override Db2VcatCatalogName.Builder CreateBuilder( Db2VcatCatalogName node) {
                return new Db2VcatCatalogName.Builder( node);
            }
        }

        /// <summary>
        /// Passing null keeps the current CatalogName; VCAT is always reused, and TrackCopy
        /// receives the new node with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2VcatCatalogName Copy( Miberia.AnsiSql.AST.SqlName catalogName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = Db2Emit.Instance.CreateVcatCatalogName(VCAT, catalogName ?? CatalogName);
            TrackCopy( res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the replacer context to each child and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx) {
           return Db2Emit.Instance.CreateVcatCatalogName(ctx.Apply( VCAT), ctx.Apply( CatalogName));
        }

        /// <summary>
        /// Exported through MEF. WriteChildren writes VCAT then CatalogName, and CreateObject casts
        /// the reads in that same order, so both sides must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute( typeof( ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2VcatCatalogName>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren( Db2VcatCatalogName node, SerializerContext ctx) {
				ctx.Write( node.VCAT);
				ctx.Write( node.CatalogName);                    
			}

			/// <summary>
			/// Goes through the non-validating constructor, so children read from the stream are
			/// stored without null checks.
			/// </summary>
			protected override Db2VcatCatalogName CreateObject( SerializerContext ctx) {
				return new Db2VcatCatalogName( (Db2Keyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlName) ctx.Read(), 0);
			}
        }           
        private static NodeFactory factory;
        private const long uniqueKey = 639276723740078175L;
        #endregion
    }
}
