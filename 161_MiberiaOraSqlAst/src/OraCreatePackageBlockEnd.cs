/*
 * Models an immutable tree node holding an optional initialize section, a required END keyword and
 * an optional package name. Public construction goes through validating constructors that reject a
 * missing keyword, while error nodes keep their members at default values. Children are exposed as
 * three numbered slots, and copies or replacements are rebuilt through OraEmit. The serializer
 * writes and reads the same three children in a fixed order under a constant key. A factory
 * creates error nodes and builders, and the nested Builder collects the two optional members and
 * builds through either the origin node's Copy or the emitter.
 */
using System;
using Zenletia.Common.AST;
using TypeDefinition = Zenletia.Common.Nil;
using BooleanTypeDefinition = Zenletia.Common.Nil;
using IntegerTypeDefinition = Zenletia.Common.Nil;
using RealTypeDefinition = Zenletia.Common.Nil;
using StringTypeDefinition = Zenletia.Common.Nil;
using TimeTypeDefinition = Zenletia.Common.Nil;
using DateTimeTypeDefinition = Zenletia.Common.Nil;
using IntervalTypeDefinition = Zenletia.Common.Nil;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;

using Miberia.AnsiSql.AST;


#pragma warning disable 162 //Unreachable code
#pragma warning disable 168 //Unused local variable
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	///  Oracle CREATE PACKAGE Block End
	///<para>
	///Routine is:<br/> [-*- PlInitializeSection -*-] End -*- SqlName -*-<br/>
	///</para>
	///</summary>

    public class OraCreatePackageBlockEnd : OraCompound
    {
        public readonly Option<OraPlInitializeSection> InitializeSection;
        /// <summary>
        /// Required member: the validating constructors throw when it is null, while Copy and
        /// Replace pass it on as it stands.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword End_;
        public readonly Option<Miberia.AnsiSql.AST.SqlName> PackageName;
		public const string NodeName = "CreatePackageBlockEnd";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must stay
        /// distinct from every other serializer's key and fixed once data has been written.
        /// </summary>
        private const long uniqueKey = 639276723778479014;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword end_)
        {
            const string MemberNames = "End_";
            // The name passed to ArgumentNullException is the field name "End_", which is what
            // callers such as GetMissingMemberException receive.
            var __missingMembers = (end_ is null) ? MemberNames : null;
            if (__missingMembers != null)
                throw new ArgumentNullException(__missingMembers, "OraCreatePackageBlockEnd must not contain null members.");
            return true;
        }
		
        /// <summary>
        /// The ternary exists only to run MemberValidation before chaining; the method never
        /// returns false, so initializeSection is always the value passed on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCreatePackageBlockEnd(Option<OraPlInitializeSection> initializeSection, Miberia.AnsiSql.AST.SqlKeyword end_, Option<Miberia.AnsiSql.AST.SqlName> packageName) : this(MemberValidation(end_) ? initializeSection : default, end_, packageName, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCreatePackageBlockEnd(Option<OraPlInitializeSection> initializeSection, Miberia.AnsiSql.AST.SqlKeyword end_, Option<Miberia.AnsiSql.AST.SqlName> packageName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(end_) ? initializeSection : default, end_, packageName) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCreatePackageBlockEnd(
                Option<OraPlInitializeSection> initializeSection,
                Miberia.AnsiSql.AST.SqlKeyword end_,
                Option<Miberia.AnsiSql.AST.SqlName> packageName,
                int __filler
            ) :
            base(0)
        {
			InitializeSection = initializeSection;
			End_ = end_;
			PackageName = packageName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCreatePackageBlockEnd(
                ref LocationInfo locationInfo,
                Option<OraPlInitializeSection> initializeSection,
                Miberia.AnsiSql.AST.SqlKeyword end_,
                Option<Miberia.AnsiSql.AST.SqlName> packageName
            ) :
            base(ref locationInfo, false)
        {
			InitializeSection = initializeSection;
			End_ = end_;
			PackageName = packageName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCreatePackageBlockEnd(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCreatePackageBlockEnd(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCreatePackageBlockEnd(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCreatePackageBlockEnd(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreatePackageBlockEnd; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return InitializeSection.Fill(ref slot);

                case 1: return slot.Fill(End_);

                case 2: return PackageName.Fill(ref slot);

// Any index other than 0, 1 or 2 ends up here.
default: throw new ArgumentException("Index out of bounds");
            } // switch
        }// GetSlot

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraCreatePackageBlockEnd, Builder> Factory
        {
            get 
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraCreatePackageBlockEnd Copy(Option<OraPlInitializeSection>? initializeSection = default, Option<Miberia.AnsiSql.AST.SqlName>? packageName = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = OraEmit.Instance.CreateCreatePackageBlockEnd(initializeSection ?? InitializeSection, End_, packageName ?? PackageName);
            // Links the new node to this one through the tracker source, which may be null.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child, including End_, goes through the replacer context, so replaced
            // descendants reach the new node.
            return OraEmit.Instance.CreateCreatePackageBlockEnd(ctx.Apply<OraPlInitializeSection>(InitializeSection), ctx.Apply(End_), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(PackageName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreatePackageBlockEnd>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraCreatePackageBlockEnd node, SerializerContext ctx)
            {
				
                // The write order here must match the read order in CreateObject; changing either
                // one breaks reading of stored data.
                node.InitializeSection.Serialize(ctx);
				
                ctx.Write(node.End_);
				
                node.PackageName.Serialize(ctx);

            }

            protected override OraCreatePackageBlockEnd CreateObject(SerializerContext ctx)
            {
				
                var initializeSection =Option<OraPlInitializeSection>.Read(ctx);
				
                var end_ =(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
				
                var packageName =Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx);

                // Uses the non-validating constructor, so End_ is kept exactly as it was read.
                return new
                OraCreatePackageBlockEnd(initializeSection, end_, packageName, 0);
            }
        } // Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraCreatePackageBlockEnd,Builder>
        {
            protected override OraCreatePackageBlockEnd CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreatePackageBlockEnd(ref location);
            }
            protected override OraCreatePackageBlockEnd CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreatePackageBlockEnd(text);
            }
            /// <summary>
            /// The builder starts from the given node, so building without changes goes through
            /// that node's Copy.
            /// </summary>
            public override Builder CreateBuilder(OraCreatePackageBlockEnd node)
            {
                return new Builder(node);
            }
        } // Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCreatePackageBlockEnd>
        {
            public Builder(OraCreatePackageBlockEnd origin = null)
                : base(origin)
            {
                // Only the optional members are copied; End_ has no builder field and comes from
                // the origin through Copy.
                if (origin != null)
                {
                    if (origin.InitializeSection.HasValue)
                    {
                        initializeSection.Value = origin.InitializeSection.Value;
					}
                    
                    if (origin.PackageName.HasValue)
                    {
                        packageName.Value = origin.PackageName.Value;
					}
                    
                }
            } // Constructor
			
            public override int TypeId { get { return OraConstants.CreatePackageBlockEnd; }}

            private Zenletia.Common.AST.BaseBuilder.Member<OraPlInitializeSection> initializeSection;
			public OraPlInitializeSection InitializeSection
            {
                get { return initializeSection.Value; }
                set { initializeSection.SetValue(value, this); }
            }
			
            /// <summary>
            ///  TBuilder is OraPlInitializeSection.Builder, unless OraPlInitializeSection is defined in a language that inherits from Ora,
            //   in which case TBuilder is a more specific builder than OraPlInitializeSection.Builder.
            ///</summary>
            public TBuilder GetInitializeSectionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            	where TNode : OraPlInitializeSection 
            	where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for this member, so later edits to it are picked up in
                // BuildImpl.
                return this.GetBuilder(factory, ref initializeSection);
            }

            public OraPlInitializeSection.Builder GetInitializeSectionBuilder()
            {
                return GetInitializeSectionBuilder(OraPlInitializeSection.Factory);
            }

            public void SetInitializeSectionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : OraPlInitializeSection
            {
                initializeSection.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<OraPlInitializeSection> GetInitializeSectionSlot()
            {
                // The static ref accessor points the proxy at this builder's own field, so writes
                // through the proxy update this member.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraPlInitializeSection, Builder>(static builder => ref builder.initializeSection));
            }
			
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> packageName;
			public Miberia.AnsiSql.AST.SqlName PackageName
            {
                get { return packageName.Value; }
                set { packageName.SetValue(value, this); }
            }
			
            /// <summary>
            ///  TBuilder is Miberia.AnsiSql.AST.SqlName.Builder, unless Miberia.AnsiSql.AST.SqlName is defined in a language that inherits from Ora,
            //   in which case TBuilder is a more specific builder than Miberia.AnsiSql.AST.SqlName.Builder.
            ///</summary>
            public TBuilder GetPackageNameBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
            	where TNode : Miberia.AnsiSql.AST.SqlName 
            	where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref packageName);
            }

            public void SetPackageNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
            {
                packageName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPackageNameSlot()
            {
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder>(static builder => ref builder.packageName));
            }

            protected override OraCreatePackageBlockEnd BuildImpl()
            {
                // With an origin, the node is produced by Copy, which keeps the origin's End_ and
                // location.
                if (Origin != null)
                {
                    // For each member, a set child builder is built first; if there is none, or it
                    // returns null, the plain Value is used.
                    return Origin.Copy(Zenletia.Common.AST.Option.New<OraPlInitializeSection>(((Zenletia.Common.AST.IBuilder<OraPlInitializeSection>)initializeSection.Builder)?.Build() ?? initializeSection.Value), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlName>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlName>)packageName.Builder)?.Build() ?? packageName.Value), CopyTrackerToken);
                }

                try
                {
// Without an origin, End_ is not passed; the emitter receives only the two optional members and
// the collected comments.
return OraEmit.Instance.CreatePackageBlockEnd(((Zenletia.Common.AST.IBuilder<OraPlInitializeSection>)initializeSection.Builder)?.Build() ?? initializeSection.Value, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlName>)packageName.Builder)?.Build() ?? packageName.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from the emitter into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }// Builder
    } // OraCreatePackageBlockEnd
} // namespace
