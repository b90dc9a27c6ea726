using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AE = System.ArgumentException;
using AN = System.ArgumentNullException;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>StoredOption OfType InputFormat;</summary>
    public class HvInputFormat : HvStoredOption
    {
        public const string NodeName = "InputFormat";

        public readonly HvKeyword Inputformat;

        public readonly SqlLiteral InputClassName;

        public readonly HvKeyword Outputformat;

        public readonly SqlLiteral OutputClassName;


        public override System.String StoredType => Inputformat.Text.ToUpperInvariant();


        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvInputFormat(HvKeyword inputformat,SqlLiteral inputClassName,HvKeyword outputformat,SqlLiteral outputClassName) : 
                this(MemberValidation(inputformat,inputClassName,outputformat,outputClassName) ? inputformat : null,inputClassName,outputformat,outputClassName,0)
        {
        }

        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword inputformat,SqlLiteral inputClassName,HvKeyword outputformat,SqlLiteral outputClassName)
        {
            const string msg = "HvInputFormat must not contain null members.";
            
            if(inputformat is null) throw new AN("Inputformat",msg);
            if(inputClassName is null) throw new AN("InputClassName",msg);
            if(outputformat is null) throw new AN("Outputformat",msg);
            if(outputClassName is null) throw new AN("OutputClassName",msg);

            return true;
        }
        /// <remarks>
        /// This constructor is required to avoid exceptions when calling the 
        /// constructor <see cref = "HvInputFormat(HvKeyword ,SqlLiteral ,HvKeyword ,SqlLiteral)"/>.
        /// </remarks>
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvInputFormat(HvKeyword inputformat,SqlLiteral inputClassName,HvKeyword outputformat,SqlLiteral outputClassName,int __filler) : 
                base(0)
        {
            Inputformat = inputformat;

            InputClassName = inputClassName;

            Outputformat = outputformat;

            OutputClassName = outputClassName;
        }

        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId="Microsoft.Usage", Justification="BaseBuilder.Initialize"),
         System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Microsoft.Usage")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvInputFormat(HvKeyword inputformat,SqlLiteral inputClassName,HvKeyword outputformat,SqlLiteral outputClassName,ref LocationInfo locationInfo) : 
                this(ref locationInfo,MemberValidation(inputformat,inputClassName,outputformat,outputClassName) ? inputformat : null,inputClassName,outputformat,outputClassName)
        {
        }
        /// <remarks>
        /// This constructor is required because instances of <see cref = "HvInputFormat"/> may 
        /// appear in a tree node whose definition tagged it as <c>MayBeInline</c>. Since 
        /// these nodes are factored out from the main tree, the location becomes necessary.
        /// </remarks>
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvInputFormat(ref LocationInfo locationInfo,HvKeyword inputformat,SqlLiteral inputClassName,HvKeyword outputformat,SqlLiteral outputClassName) : 
                base(ref locationInfo, false)
        {
            Inputformat = inputformat;

            InputClassName = inputClassName;

            Outputformat = outputformat;

            OutputClassName = outputClassName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvInputFormat(ref LocationInfo locationInfo,bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvInputFormat(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvInputFormat(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvInputFormat(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return HvConstants.InputFormat; }
        }
        
        #region Common.AST Class Boilerplate
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch 
            {
            	0 => slot.Fill(Inputformat),
            	1 => slot.Fill(InputClassName),
            	2 => slot.Fill(Outputformat),
            	3 => slot.Fill(OutputClassName),
            	_ => throw new AE("Index out of bounds")
            };
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory = null;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<HvInputFormat,Builder> Factory => factory ?? (factory = new NodeFactory());


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvInputFormat,Builder>
        {
            protected override HvInputFormat CreateErrorNode(ref LocationInfo location)
            {
                return new HvInputFormat(ref location);
            }
            protected override HvInputFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvInputFormat(text);
            }
            public override Builder CreateBuilder(HvInputFormat node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvInputFormat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvInputFormat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Inputformat);
                ctx.Write(node.InputClassName);
                ctx.Write(node.Outputformat);
                ctx.Write(node.OutputClassName);
            }

            protected override HvInputFormat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvInputFormat((HvKeyword)ctx.Read(),(SqlLiteral)ctx.Read(),(HvKeyword)ctx.Read(),(SqlLiteral)ctx.Read(),0);
            }
        }
        private const long uniqueKey = 639276723729390798;
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public HvInputFormat Copy(SqlLiteral inputClassName = null,SqlLiteral outputClassName = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            HvInputFormat result = HvEmit.Instance.CreateInputFormat(Inputformat,inputClassName != null ? inputClassName : InputClassName,Outputformat,outputClassName != null ? outputClassName : OutputClassName);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #if DEBUG_OR_UNIVERSAL
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        #endif
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateInputFormat(ctx.Apply(Inputformat),ctx.Apply(InputClassName),ctx.Apply(Outputformat),ctx.Apply(OutputClassName));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvInputFormat>
        {
            private SqlLiteral inputClassName;
            private SqlLiteral outputClassName;


            public Builder(HvInputFormat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    inputClassName = origin.InputClassName;
                    outputClassName = origin.OutputClassName;
                }
            }

            public override int TypeId => HvConstants.InputFormat;

            public SqlLiteral InputClassName
            {
                get { return inputClassName; }
                set 
                {
                    if (Origin == null && value == null)
                    {
                        throw new AN("value", "InputClassName value can't be null.");
                    }
                    
                    inputClassName = value; 
                    SetModified();
                }
            }


            public SqlLiteral OutputClassName
            {
                get { return outputClassName; }
                set 
                {
                    if (Origin == null && value == null)
                    {
                        throw new AN("value", "OutputClassName value can't be null.");
                    }
                    
                    outputClassName = value; 
                    SetModified();
                }
            }



            #if DEBUG_OR_UNIVERSAL
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            #endif
            protected override HvInputFormat BuildImpl()
            {
                if (Origin != null) return Origin.Copy(inputClassName,outputClassName,CopyTrackerToken);

                try
                {
                    return HvEmit.Instance.InputFormat(inputClassName,outputClassName,Comments);
                }
                catch (AN e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
