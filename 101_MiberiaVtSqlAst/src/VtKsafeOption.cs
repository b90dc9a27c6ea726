/*
 * Represents a DDL option node made of a required keyword followed by an optional signed numeric
 * literal, which generic tree walkers see as slots 0 and 1. The internal constructors validate
 * only the keyword, and the literal is carried as an Option that may be empty. Copy, Replace and
 * the nested Builder all produce new nodes through VtEmit.Instance. The nested Serializer writes
 * the keyword and then the option, in the same order it reads them. The Builder holds only the
 * literal, so a node it builds from an origin keeps that origin's keyword.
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
    public class VtKsafeOption : global::Miberia.AnsiSql.AST.SqlCompound, global::Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableProperty, global::Miberia.AnsiSql.AST.ISqlDdlOption, IVtAst
    {
        public readonly VtKeyword Ksafe;
        /// <summary>
        /// An empty Option is valid here; this member is not checked by MemberValidation.
        /// </summary>
        public readonly Option<SqlSignedNumericLiteral> NumericConstant;

        public const string NodeName = "KsafeOption"; 
        private  static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value, so it must stay distinct from other node types' keys
        /// and unchanged for data already written.
        /// </summary>
        private const long uniqueKey = 639276723730587623L;

        /// <summary>
        /// Only ksafe is checked; once MemberValidation returns true the conditional yields ksafe,
        /// and the trailing 0 picks the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtKsafeOption(global::Miberia.Vt.Sql.Ast.VtKeyword ksafe, Option<SqlSignedNumericLiteral> numericConstant) : 
            this(MemberValidation(ksafe) ? ksafe : null, numericConstant, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.Vt.Sql.Ast.VtKeyword ksafe)
        {
            string reason = null;
            if (ksafe == null)
            { 
              reason = "Ksafe";
            }

            if (reason != null) { throw new ArgumentNullException(reason, "VtKsafeOption must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor, also used by Serializer.CreateObject; the int parameter is
        /// unused and only separates this signature from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtKsafeOption(global::Miberia.Vt.Sql.Ast.VtKeyword ksafe, Option<SqlSignedNumericLiteral> numericConstant, int __filler) : base(0)
        {
            // Reads the static field so its initializer has run before any instance exists; the
            // value is discarded.
            _ = InitToken;
            this.Ksafe = ksafe;
            this.NumericConstant = numericConstant;
        }

        [ExcludeFromCodeCoverage]
        internal VtKsafeOption(global::Miberia.Vt.Sql.Ast.VtKeyword ksafe, Option<SqlSignedNumericLiteral> numericConstant, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(ksafe) ? ksafe : null, numericConstant)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtKsafeOption(ref LocationInfo locationInfo, global::Miberia.Vt.Sql.Ast.VtKeyword ksafe, Option<SqlSignedNumericLiteral> numericConstant) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Ksafe = ksafe;
            this.NumericConstant = numericConstant;
        }

        [ExcludeFromCodeCoverage]
        protected VtKsafeOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtKsafeOption(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor for NodeFactory: both members stay unset, so Ksafe is null on
        /// such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtKsafeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtKsafeOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.Vt.Sql.Ast.VtConstants.KsafeOption;

        /// <summary>
        /// Slot 0 is the keyword. Slot 1 is filled by the Option itself, so an empty literal is
        /// handled there. Any index outside 0 to 1 throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            { 
              return slot.Fill(this.Ksafe);
            }
            if (index == 1)
            { 
              return this.NumericConstant.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        /// <summary>
        /// Created on first access and kept in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtKsafeOption, VtKsafeOption.Builder> Factory => 
            factory ??
            (factory = new NodeFactory());

        /// <summary>
        /// A null numericConstant keeps the current literal, while any supplied Option, even an
        /// empty one, replaces it: Copy() keeps both members, and Copy with an empty Option gives a
        /// node with no literal. The keyword is passed on as it is, and the tracker source is used
        /// only by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtKsafeOption Copy(Option<SqlSignedNumericLiteral>? numericConstant = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
          
          var copy = VtEmit.Instance.CreateKsafeOption(this.Ksafe,numericConstant ?? this.NumericConstant);
          this.TrackCopy(copy, trackerTokenSource);
          return copy;
        }

       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context maps the keyword and the optional literal separately, and the
            // results form a fresh node.
            return VtEmit.Instance.CreateKsafeOption(ctx.Apply<global::Miberia.Vt.Sql.Ast.VtKeyword>(this.Ksafe), ctx.Apply<SqlSignedNumericLiteral>(this.NumericConstant));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => VtLanguageServices.Instance;

         [ExcludeFromCodeCoverage]
         class NodeFactory : Factory<VtKsafeOption, VtKsafeOption.Builder>
         {
             protected override VtKsafeOption CreateErrorNode(ref LocationInfo location)
             {
                 return new VtKsafeOption(ref location);
             }

             protected override VtKsafeOption CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
             {
                 return new VtKsafeOption(text);
             }

             public override VtKsafeOption.Builder CreateBuilder(VtKsafeOption node)
             {
                 return new VtKsafeOption.Builder(node);
             }
         }


         /// <summary>
         /// The Export attribute lets the serialization framework discover this delegate; the
         /// keyword is written before the option, and CreateObject reads them in that order.
         /// </summary>
         [ExcludeFromCodeCoverage]
         [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<VtKsafeOption>
         {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtKsafeOption node, SerializerContext ctx)
            {
                ctx.Write<global::Miberia.Vt.Sql.Ast.VtKeyword>(node.Ksafe);
                // The Option writes itself, and Option<SqlSignedNumericLiteral>.Read reads it back
                // in CreateObject, so the two must stay paired.
                node.NumericConstant.Serialize(ctx);
            }
            protected override VtKsafeOption CreateObject(SerializerContext ctx)
            {
                return new VtKsafeOption(
                    (VtKeyword)ctx.Read(),
                    Option<SqlSignedNumericLiteral>.Read(ctx),0
                    );
            }
         }

       [ExcludeFromCodeCoverage]
       public class Builder : CompoundBuilder<VtKsafeOption>
       {
           /// <summary>
           /// The literal is the only builder member; the keyword has none.
           /// </summary>
           private BaseBuilder.Member<SqlSignedNumericLiteral> numericConstant;

           /// <summary>
           /// Copies the literal only when the origin has one, so the member stays empty for an
           /// origin without a literal.
           /// </summary>
           public Builder(VtKsafeOption origin = null) : base(origin)
           {
               if (!(origin is null))
               {
                    if (origin.NumericConstant.HasValue)
                    {
                        numericConstant.Value = origin.NumericConstant.Value;
                    }
               }
           }
           public override int TypeId => VtConstants.KsafeOption;
           public SqlSignedNumericLiteral NumericConstant
           {
               get
               {
                    return numericConstant.Value;
               }
               set
               {
                   // The value goes to SetValue without a null check.
                   numericConstant.SetValue(value, this);
               }
           }

          /// <summary>
          /// Passes the member by reference so the base builder can store the child builder it
          /// creates inside it.
          /// </summary>
          public TBuilder GetNumericConstantBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
          {
              return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref numericConstant);
          }

          public void SetNumericConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlSignedNumericLiteral
          {
            this.numericConstant.SetBuilder(builder, this);
          }

          /// <summary>
          /// The static lambda returns a reference to the field, so the proxy works on this
          /// builder's own storage.
          /// </summary>
          public MemberProxy<SqlSignedNumericLiteral> GetNumericConstantSlot() => 
                BaseBuilder.CreateMemberProxy<VtKsafeOption.Builder, SqlSignedNumericLiteral>(
                    this,
                    static builder => ref builder.numericConstant
                );

          /// <summary>
          /// With an origin, the result is a copy of that origin, so its keyword is kept and only
          /// the literal changes. The literal comes from an attached child builder when one is set,
          /// otherwise from the stored value. For example, a builder made from a node with literal
          /// 2 and then given a child builder that yields 3 produces a copy with 3.
          /// </summary>
          protected override VtKsafeOption BuildImpl()
          {
              if (Origin is not null)
              { 
              return Origin.Copy(Option.New<SqlSignedNumericLiteral>(((IBuilder<SqlSignedNumericLiteral>)this.numericConstant.Builder)?.Build() ?? this.numericConstant.Value),CopyTrackerToken);
              }
              // Without an origin, VtEmit.KsafeOption makes the node from the literal and the
              // builder's Comments, which are passed only on this path. A missing member's
              // ArgumentNullException becomes the base builder's missing-member exception.
              try
              {
                  return VtEmit.Instance.KsafeOption(
                                          ((IBuilder<SqlSignedNumericLiteral>)this.numericConstant.Builder)?.Build() ?? this.numericConstant.Value,
                                          this.Comments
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
