/*
 * Represents a DDL option node with one required VtInheritedPrivileges child, which generic tree
 * walkers see as slot 0. The internal constructors reject a null child through MemberValidation,
 * while the error constructors build placeholder nodes that leave the child null. Copy and Replace
 * never change this node; both build a new one through VtEmit.Instance. The nested Serializer
 * writes and reads the single child under uniqueKey, and the nested Builder collects a child value
 * or child builder and turns it into a node through VtEmit.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common;


    using global::Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class VtInheritedPrivilegesOption : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableProperty, global::Miberia.AnsiSql.AST.ISqlDdlOption, IVtAst
    {
        /// <summary>
        /// Non-null whenever the node came through a validating internal constructor; the error
        /// constructors leave it null.
        /// </summary>
        public readonly VtInheritedPrivileges InheritedPrivileges;

        public const string NodeName = "InheritedPrivilegesOption"; 
        private  static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, so it must stay distinct from other node types' keys
        /// and unchanged for data already written.
        /// </summary>
        private const long uniqueKey = 639276723730585333L;

        /// <summary>
        /// MemberValidation throws before any field is set when the child is null, and otherwise
        /// returns true, so the conditional always passes the argument through unchanged; the
        /// trailing 0 only selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtInheritedPrivilegesOption(global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges) : 
            this(MemberValidation(inheritedPrivileges) ? inheritedPrivileges : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges)
        {
            // Holds the name of the null member; with one member it is either null or
            // "InheritedPrivileges", which becomes the exception's parameter name.
            string reason = null;
            if (inheritedPrivileges == null)
            { 
              reason = "InheritedPrivileges";
            }

            if (reason != null) { throw new ArgumentNullException(reason, "VtInheritedPrivilegesOption must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor, also used by Serializer.CreateObject; the int parameter is
        /// unused and only keeps this signature apart from the internal one with the same child
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtInheritedPrivilegesOption(global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges, int __filler) : base(0)
        {
            // Reading the static field makes sure its initializer, and with it the read of
            // VtLanguageServices.InitToken, has run before any instance exists; the value itself
            // is discarded.
            _ = InitToken;
            this.InheritedPrivileges = inheritedPrivileges;
        }

        [ExcludeFromCodeCoverage]
        internal VtInheritedPrivilegesOption(global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(inheritedPrivileges) ? inheritedPrivileges : null)
        {
        }

        /// <summary>
        /// The reversed parameter order keeps this apart from the internal overload that takes
        /// locationInfo last, and false tells the base this is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtInheritedPrivilegesOption(ref LocationInfo locationInfo, global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.InheritedPrivileges = inheritedPrivileges;
        }

        [ExcludeFromCodeCoverage]
        protected VtInheritedPrivilegesOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtInheritedPrivilegesOption(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode: true marks the node as an error and
        /// InheritedPrivileges stays null, so code handling error nodes cannot assume the child
        /// exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtInheritedPrivilegesOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtInheritedPrivilegesOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.Vt.Sql.Ast.VtConstants.InheritedPrivilegesOption;

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws, so both members
        /// must change together if a child is added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            { 
              return slot.Fill(this.InheritedPrivileges);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


        [ExcludeFromCodeCoverage]
        public static Factory<VtInheritedPrivilegesOption, VtInheritedPrivilegesOption.Builder> Factory => 
            factory ??
            (factory = new NodeFactory());

        /// <summary>
        /// The optional arguments and the tracker source are forwarded to the child's own Copy, the
        /// copied child is wrapped in a new node by VtEmit, and the new node then goes to TrackCopy
        /// with the same source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtInheritedPrivilegesOption Copy(global::Miberia.AnsiSql.AST.SqlIncludeExcludeKeyword includeExclude = default, bool? schema = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
          
          var copy = VtEmit.Instance.CreateInheritedPrivilegesOption(this.InheritedPrivileges.Copy(includeExclude,schema,trackerTokenSource:trackerTokenSource));
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
        }

       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateInheritedPrivilegesOption(ctx.Apply<global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges>(this.InheritedPrivileges));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => VtLanguageServices.Instance;

         [ExcludeFromCodeCoverage]
         class NodeFactory : Factory<VtInheritedPrivilegesOption, VtInheritedPrivilegesOption.Builder>
         {
             protected override VtInheritedPrivilegesOption CreateErrorNode(ref LocationInfo location)
             {
                 return new VtInheritedPrivilegesOption(ref location);
             }

             protected override VtInheritedPrivilegesOption CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
             {
                 return new VtInheritedPrivilegesOption(text);
             }

             public override VtInheritedPrivilegesOption.Builder CreateBuilder(VtInheritedPrivilegesOption node)
             {
                 return new VtInheritedPrivilegesOption.Builder(node);
             }
         }


         /// <summary>
         /// The Export attribute lets the serialization framework discover this delegate;
         /// WriteChildren and CreateObject must handle the children in the same order, here just
         /// the one child.
         /// </summary>
         [ExcludeFromCodeCoverage]
         [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<VtInheritedPrivilegesOption>
         {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtInheritedPrivilegesOption node, SerializerContext ctx)
            {
                ctx.Write<global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges>(node.InheritedPrivileges);
            }
            protected override VtInheritedPrivilegesOption CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the unvalidated constructor; a value read back that is not a
                // VtInheritedPrivileges fails on the cast.
                return new VtInheritedPrivilegesOption(
                    (VtInheritedPrivileges)ctx.Read(),0
                    );
            }
         }

       [ExcludeFromCodeCoverage]
       public class Builder : CompoundBuilder<VtInheritedPrivilegesOption>
       {
           private BaseBuilder.Member<VtInheritedPrivileges> inheritedPrivileges;

           /// <summary>
           /// Seeds the member from an existing node so it can be edited; with no origin the member
           /// starts empty and must be set before building.
           /// </summary>
           public Builder(VtInheritedPrivilegesOption origin = null) : base(origin)
           {
               if (!(origin is null))
               {
                    inheritedPrivileges.Value = origin.InheritedPrivileges;
               }
           }
           public override int TypeId => VtConstants.InheritedPrivilegesOption;
           public VtInheritedPrivileges InheritedPrivileges
           {
               get
               {
                    return inheritedPrivileges.Value;
               }
               set
               {
                   inheritedPrivileges.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InheritedPrivileges value can't be null."), this);
               }
           }

          /// <summary>
          /// Passes the member by reference so the base builder can store the child builder it
          /// creates inside it.
          /// </summary>
          public TBuilder GetInheritedPrivilegesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges where TBuilder : BaseBuilder, IAstBuilder<TNode>
          {
              return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtInheritedPrivileges, TNode, TBuilder>(factory, ref inheritedPrivileges);
          }

          public void SetInheritedPrivilegesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.Vt.Sql.Ast.VtInheritedPrivileges
          {
            this.inheritedPrivileges.SetBuilder(builder, this);
          }

          /// <summary>
          /// The static lambda returns a reference to the field, so the proxy works on this
          /// builder's own storage rather than a copy.
          /// </summary>
          public MemberProxy<VtInheritedPrivileges> GetInheritedPrivilegesSlot() => 
                BaseBuilder.CreateMemberProxy<VtInheritedPrivilegesOption.Builder, VtInheritedPrivileges>(
                    this,
                    static builder => ref builder.inheritedPrivileges
                );

          /// <summary>
          /// Always builds a new node through VtEmit, even when an origin was given; an
          /// ArgumentNullException from a missing member is turned into the base builder's
          /// missing-member exception.
          /// </summary>
          protected override VtInheritedPrivilegesOption BuildImpl()
          {
              try
              {
                  return VtEmit.Instance.InheritedPrivilegesOption(
                                          this.inheritedPrivileges.GetValue()
                                          );
              }
              catch (ArgumentNullException e)
              {
                  throw GetMissingMemberException(e);
              }
          }
       }

    }
}
