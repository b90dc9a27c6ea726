namespace Miberia.Hv.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode;
    using Zenletia.Common;
    
    public class HvSingleDateTimeFieldKeyword : HvKeyword
    {
        private const long uniqueKey = 637975549783167463L;
        
        protected HvSingleDateTimeFieldKeyword()
        {
        }
        
        internal HvSingleDateTimeFieldKeyword(string text, HvSingleDateTimeFieldKeywords kind, ref global::Zenletia.Common.AST.AtomMetadata md) : 
                base(text, (global::Miberia.AnsiSql.AST.Keyword)(kind), ref md)
        {
        }
        
        internal HvSingleDateTimeFieldKeyword(HvSingleDateTimeFieldKeywords kind, ref global::Zenletia.Common.AST.EmitMetadata md) : 
                base((global::Miberia.AnsiSql.AST.Keyword)(kind), ref md)
        {
        }
        
        public static implicit operator HvSingleDateTimeFieldKeyword(HvSingleDateTimeFieldKeywords kind)
        {
            return HvEmit.Instance.SingleDateTimeFieldKeyword(kind, default(global::Zenletia.Common.AST.Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Hv.Ast.HvConstants.SingleDateTimeFieldKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }
        
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvSingleDateTimeFieldKeyword>
        {
            protected override HvSingleDateTimeFieldKeyword CreateObject(SerializerContext ctx)
            {
                return new HvSingleDateTimeFieldKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return HvSingleDateTimeFieldKeyword.uniqueKey;
                }
            }
        }
    }
    
    [global::Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)]
    [global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("LOCATION", true, false)]
    public class HvLocationTableOption : SqlCompound, ISqlCreateTableOption
    {
        public readonly SqlKeyword Location;
        
        public readonly global::Miberia.AnsiSql.AST.SqlLiteralExpr Path;
        
        public const string NodeName = "LocationTableOption";
        
        private static readonly Nil InitToken;
        
        private static Factory850 factory;
        
        [ExcludeFromCodeCoverage]
        internal HvLocationTableOption(SqlKeyword location, global::Miberia.AnsiSql.AST.SqlLiteralExpr path) : 
                this(MemberValidation(location, path) ? location : null, path, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location, global::Miberia.AnsiSql.AST.SqlLiteralExpr path)
        {
            string message = location == null ? "Location" : path == null ? "Path" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "HvLocationTableOption must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvLocationTableOption(SqlKeyword location, global::Miberia.AnsiSql.AST.SqlLiteralExpr path, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Location = location;
            this.Path = path;
        }
        
        [ExcludeFromCodeCoverage]
        internal HvLocationTableOption(SqlKeyword location, global::Miberia.AnsiSql.AST.SqlLiteralExpr path, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(location, path) ? location : null, path)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected HvLocationTableOption(ref LocationInfo locationInfo, SqlKeyword location, global::Miberia.AnsiSql.AST.SqlLiteralExpr path) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Location = location;
            this.Path = path;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvLocationTableOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvLocationTableOption(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvLocationTableOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvLocationTableOption(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Hv.Ast.HvConstants.LocationTableOption;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)this.Location);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)this.Path);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory850 : Factory<HvLocationTableOption, HvLocationTableOption.Builder>
        {
            protected override HvLocationTableOption CreateErrorNode(ref LocationInfo location)
            {
                return new HvLocationTableOption(ref location);
            }
            
            protected override HvLocationTableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvLocationTableOption(text);
            }
            
            public override HvLocationTableOption.Builder CreateBuilder(HvLocationTableOption node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvLocationTableOption>
        {
            public override long Key
            {
                get
                {
                    return HvLocationTableOption.uniqueKey;
                }
            }
            
            protected override void WriteChildren(HvLocationTableOption node, SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.Path);
            }
            
            protected override HvLocationTableOption CreateObject(SerializerContext ctx)
            {
                return new HvLocationTableOption((SqlKeyword)(ctx.Read()), (global::Miberia.AnsiSql.AST.SqlLiteralExpr)(ctx.Read()), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvLocationTableOption>
        {
            private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlLiteralExpr> path;
            
            public Builder(HvLocationTableOption origin = default(HvLocationTableOption)) : 
                    base(origin)
            {
                if (object.ReferenceEquals(origin, null) == false)
                {
                    this.path.Value = origin.Path;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.Hv.Ast.HvConstants.LocationTableOption;
                }
            }
            
            public global::Miberia.AnsiSql.AST.SqlLiteralExpr Path
            {
                get
                {
                    return path.Value;
                }
                set
                {
                    path.SetValue(value ?? throw new System.ArgumentNullException("value", "Path value can't be null."), this);
                }
            }
            
            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref path);
            }
            
            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr
            {
                path.SetBuilder(builder, this);
            }
            
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlLiteralExpr> GetPathSlot()
            {
                return CreateMemberProxy<HvLocationTableOption.Builder, global::Miberia.AnsiSql.AST.SqlLiteralExpr>(this, (HvLocationTableOption.Builder builder) => ref builder.path);
            }
            
            protected override HvLocationTableOption BuildImpl()
            {
                if (object.ReferenceEquals(this.Origin, null) == false)
                {
                    return Origin.Copy(path.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return HvEmit.Instance.LocationTableOption(path.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        
        public static Factory<HvLocationTableOption, HvLocationTableOption.Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new Factory850());
            }
        }
        
        private const long uniqueKey = 637882995584939185L;
        
        [ExcludeFromCodeCoverage]
        public HvLocationTableOption Copy(global::Miberia.AnsiSql.AST.SqlLiteralExpr path = default(global::Miberia.AnsiSql.AST.SqlLiteralExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            HvLocationTableOption copy = HvEmit.Instance.CreateLocationTableOption(this.Location, path ?? this.Path);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateLocationTableOption(ctx.Apply(this.Location), ctx.Apply(this.Path));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return HvLanguageServices.Instance;
            }
        }
        
        static HvLocationTableOption()
        {
            InitToken = HvLanguageServices.InitToken;
        }
    }
    
    public class HvStoredAsOption : HvStoredOption
    {
        public readonly HvStoredAsKeyword StoredAsKeyword;
        
        public const string NodeName = "StoredAsOption";
        
        private static Factory855 factory;
        
        [ExcludeFromCodeCoverage]
        internal HvStoredAsOption(HvStoredAsKeyword storedAsKeyword) : 
                this(MemberValidation(storedAsKeyword) ? storedAsKeyword : null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvStoredAsKeyword storedAsKeyword)
        {
            string message = storedAsKeyword == null ? "StoredAsKeyword" : null;
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "HvStoredAsOption must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvStoredAsOption(HvStoredAsKeyword storedAsKeyword, int __filler) : 
                base(0)
        {
            this.StoredAsKeyword = storedAsKeyword;
        }
        
        [ExcludeFromCodeCoverage]
        internal HvStoredAsOption(HvStoredAsKeyword storedAsKeyword, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(storedAsKeyword) ? storedAsKeyword : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected HvStoredAsOption(ref LocationInfo locationInfo, HvStoredAsKeyword storedAsKeyword) : 
                base(ref locationInfo, false)
        {
            this.StoredAsKeyword = storedAsKeyword;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvStoredAsOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvStoredAsOption(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal HvStoredAsOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected HvStoredAsOption(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Hv.Ast.HvConstants.StoredAsOption;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)this.StoredAsKeyword);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class Factory855 : Factory<HvStoredAsOption, HvStoredAsOption.Builder>
        {
            protected override HvStoredAsOption CreateErrorNode(ref LocationInfo location)
            {
                return new HvStoredAsOption(ref location);
            }
            
            protected override HvStoredAsOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvStoredAsOption(text);
            }
            
            public override HvStoredAsOption.Builder CreateBuilder(HvStoredAsOption node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvStoredAsOption>
        {
            public override long Key
            {
                get
                {
                    return HvStoredAsOption.uniqueKey;
                }
            }
            
            protected override void WriteChildren(HvStoredAsOption node, SerializerContext ctx)
            {
                ctx.Write(node.StoredAsKeyword);
            }
            
            protected override HvStoredAsOption CreateObject(SerializerContext ctx)
            {
                return new HvStoredAsOption((HvStoredAsKeyword)(ctx.Read()), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvStoredAsOption>
        {
            private HvStoredAsKeyword storedAsKeyword;
            
            public Builder(HvStoredAsOption origin = default(HvStoredAsOption)) : 
                    base(origin)
            {
                if (object.ReferenceEquals(origin, null) == false)
                {
                    this.storedAsKeyword = origin.StoredAsKeyword;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.Hv.Ast.HvConstants.StoredAsOption;
                }
            }
            
            public HvStoredAsKeyword StoredAsKeyword
            {
                get
                {
                    return storedAsKeyword;
                }
                set
                {
                    if (object.ReferenceEquals(this.Origin, null) && value is null)
                    {
                        throw new System.ArgumentNullException("value", "StoredAsKeyword value can't be null.");
                    }
                    this.storedAsKeyword = value;
                    this.SetModified();
                }
            }
            
            protected override HvStoredAsOption BuildImpl()
            {
                if (object.ReferenceEquals(this.Origin, null) == false)
                {
                    return Origin.Copy(storedAsKeyword, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return HvEmit.Instance.StoredAsOption(storedAsKeyword);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        
        public static Factory<HvStoredAsOption, HvStoredAsOption.Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new Factory855());
            }
        }
        
        private const long uniqueKey = 637907170588923509L;
        
        [ExcludeFromCodeCoverage]
        public HvStoredAsOption Copy(global::Miberia.Hv.Sql.Ast.HvStoredAsKeyword storedAsKeyword = default(global::Miberia.Hv.Sql.Ast.HvStoredAsKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            HvStoredAsOption copy = HvEmit.Instance.CreateStoredAsOption(storedAsKeyword == null ? this.StoredAsKeyword : storedAsKeyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateStoredAsOption(ctx.Apply(this.StoredAsKeyword));
        }
    }
}
