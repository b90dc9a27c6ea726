using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using AE = System.ArgumentException;
using AN = System.ArgumentNullException;

namespace Miberia.Hv.Sql.Ast
{
    [Category("DDL Content", true, false), GrammarElement("LOCATION", true, false)]
    public class HvLocation : SqlCompound,ISqlCreateTableOption,ISqlCreateTableProperty,ISqlDdlOption,ISqlTableContentsSource
    {
        public const string NodeName = "Location";

        public readonly SqlKeyword Location;

        public readonly SqlExpr Path;

        private static readonly Zenletia.Common.Nil InitToken;

        static HvLocation()
        {
            InitToken = HvLanguageServices.InitToken;
        }


        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvLocation(SqlKeyword location,SqlExpr path) : 
                this(MemberValidation(location,path) ? location : null,path,0)
        {
        }

        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location,SqlExpr path)
        {
            const string msg = "HvLocation must not contain null members.";
            
            if(location is null) throw new AN(NodeName,msg);
            if(path is null) throw new AN("Path",msg);

            return true;
        }
        /// <remarks>
        /// This constructor is required to avoid exceptions when calling the 
        /// constructor <see cref = "HvLocation(SqlKeyword ,SqlExpr)"/>.
        /// </remarks>
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvLocation(SqlKeyword location,SqlExpr path,int __filler) : 
                base(0)
        {
            _ = InitToken;
            Location = location;

            Path = path;
        }

        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvLocation(SqlKeyword location,SqlExpr path,ref LocationInfo locationInfo) : 
                this(ref locationInfo,MemberValidation(location,path) ? location : null,path)
        {
        }
        /// <remarks>
        /// This constructor is required because instances of <see cref = "HvLocation"/> may 
        /// appear in a tree node whose definition tagged it as <c>MayBeInline</c>. Since 
        /// these nodes are factored out from the main tree, the location becomes necessary.
        /// </remarks>
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvLocation(ref LocationInfo locationInfo,SqlKeyword location,SqlExpr path) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            Location = location;

            Path = path;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvLocation(ref LocationInfo locationInfo,bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvLocation(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvLocation(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvLocation(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return HvConstants.Location; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;
        
        #region Common.AST Class Boilerplate
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch 
            {
            	0 => slot.Fill(Location),
            	1 => slot.Fill(Path),
            	_ => throw new AE("Index out of bounds")
            };
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory = null;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<HvLocation,Builder> Factory => factory ?? (factory = new NodeFactory());


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvLocation,Builder>
        {
            protected override HvLocation CreateErrorNode(ref LocationInfo location)
            {
                return new HvLocation(ref location);
            }
            protected override HvLocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvLocation(text);
            }
            public override Builder CreateBuilder(HvLocation node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvLocation>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvLocation node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.Path);
            }

            protected override HvLocation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvLocation((SqlKeyword)ctx.Read(),(SqlExpr)ctx.Read(),0);
            }
        }
        private const long uniqueKey = 639276723729392743;
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public HvLocation Copy(SqlExpr path = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvLocation result = HvEmit.Instance.CreateLocation(Location,path != null ? path : Path);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateLocation(ctx.Apply(Location),ctx.Apply(Path));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvLocation>
        {
            private BaseBuilder.Member<SqlExpr> path;

            public Builder(HvLocation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    path.Value = origin.Path;
                }
            }

            public override int TypeId => HvConstants.Location;

            public SqlExpr Path
            {
                get { return path.Value; }
                set { path.SetValue(value ?? throw new AN("value", "Path value can't be null."),this); }
            }

            #if DEBUG_OR_UNIVERSAL
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            #endif
            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.path);
            }
            #if DEBUG_OR_UNIVERSAL
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            #endif
            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                path.SetBuilder(builder,this);
            }
            public MemberProxy<SqlExpr> GetPathSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.path);
            }

            #if DEBUG_OR_UNIVERSAL
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            #endif
            protected override HvLocation BuildImpl()
            {
                if (Origin != null) return Origin.Copy(path.GetValue(),CopyTrackerToken);

                try
                {
                    return HvEmit.Instance.Location(path.GetValue(),Comments);
                }
                catch (AN e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
