/*
 * Represents one local-variable declaration in the SQL syntax tree: a list of variable names, an
 * optional data type, an optional character-set attribute, an optional case attribute and an
 * optional assignment expression. The first, second and last of these are held by the base
 * declaration node, and this class adds the two attribute members. Instances are read-only once
 * constructed; they are created through the internal constructors, the error factory, the nested
 * Builder, Copy and Replace (the last two via TdEmit.Instance), or the MEF-exported Serializer.
 * GetSlot, the Serializer's write and read methods, Replace and the Builder all visit the five
 * members in the same order, so a change to that order must be made in every one of them.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdLocalVariableDeclare: SqlLocalVariableDeclare, ITdCompound

    {
        /// <summary>
        /// Holds the character-set attribute, or an empty Option when the declaration has none; the
        /// AfterAttribute names DataType as the member it follows, matching its slot index 2.
        /// </summary>
        [AfterAttribute("DataType")]
        public readonly Option<TdProcedureParameterCharacterSetAttribute> CharacterSetAttribute;


        /// <summary>
        /// Holds the case attribute, or an empty Option when absent; it follows
        /// CharacterSetAttribute, matching slot index 3.
        /// </summary>
        [AfterAttribute("CharacterSetAttribute")]
        public readonly Option<TdProcedureParameterCaseSpecificAttribute> CaseAttribute;


        public const string NodeName = "LocalVariableDeclare";
        #region static readonly InitToken
        /// <summary>
        /// Assigned only in the static constructor from TdLanguageServices.InitToken; every
        /// instance constructor reads it into a local.
        /// </summary>
        static readonly Nil InitToken;
        #endregion

        #region static MKFactory
        /// <summary>
        /// Backing field for Factory, created on the first read of that property and then reused.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TdLocalVariableDeclare, Builder> Factory  { get { return factory ?? (factory = new NodeFactory()); } } //End Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLocalVariableDeclare, Builder>
        {

            /// <summary>
            /// Produces an error node through the location-only constructor, which passes isError =
            /// true to the base.
            /// </summary>
            protected override TdLocalVariableDeclare CreateErrorNode(ref LocationInfo location)
            {
                return new TdLocalVariableDeclare(ref location);
            }
            /// <summary>
            /// Produces a node that carries only the given raw text, through the text constructor.
            /// </summary>
            protected override TdLocalVariableDeclare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLocalVariableDeclare(text);
            }

            /// <summary>
            /// Returns a builder pre-filled with the node's current members, so BuildImpl later
            /// rebuilds from it through Copy.
            /// </summary>
            public override Builder CreateBuilder(TdLocalVariableDeclare node)
            {
                return new Builder(node);
            }            
        } //End Class NodeFactory
        #endregion

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// variablesNames unchanged; a null list raises ArgumentNullException naming
        /// "VariablesNames". The trailing 0 selects the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<TdProcedureParameterCharacterSetAttribute> characterSetAttribute, Option<TdProcedureParameterCaseSpecificAttribute> caseAttribute, Option<SqlLocalVariableAssignExpression> assignExpression): this(MemberValidation(variablesNames) ? variablesNames : null, dataType, characterSetAttribute, caseAttribute, assignExpression, 0)
        {
        }



        #region Constructor (member values)

        /// <summary>
        /// Guards only the names list; the Option members are values and are passed through
        /// unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlNameList variablesNames)
        {
            
            {
                string paramName = variablesNames == null ? "VariablesNames" : null;
                if (paramName != null) throw new ArgumentNullException(paramName, "TdLocalVariableDeclare must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Constructor (member values, __filler)
        /// <summary>
        /// The __filler argument only tells this overload apart from the internal one that has the
        /// same member parameters. It performs no null check, and the Serializer's CreateObject
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<TdProcedureParameterCharacterSetAttribute> characterSetAttribute, Option<TdProcedureParameterCaseSpecificAttribute> caseAttribute, Option<SqlLocalVariableAssignExpression> assignExpression, int __filler) : base(variablesNames, dataType, assignExpression, 0)
        {
            var init = InitToken;
            CharacterSetAttribute = characterSetAttribute;
            CaseAttribute = caseAttribute;
        }
        #endregion

        #region Constructor (member values + location info)
        /// <summary>
        /// Same validation as the member-values constructor, then forwards the location info along
        /// with the members to the protected location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<TdProcedureParameterCharacterSetAttribute> characterSetAttribute, Option<TdProcedureParameterCaseSpecificAttribute> caseAttribute, Option<SqlLocalVariableAssignExpression> assignExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(variablesNames) ? variablesNames : null, dataType, characterSetAttribute, caseAttribute, assignExpression)
        {
        }


        #endregion


        /// <summary>
        /// Unvalidated counterpart used after MemberValidation has already run; the base stores the
        /// names, data type and assignment expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalVariableDeclare(ref LocationInfo locationInfo, SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<TdProcedureParameterCharacterSetAttribute> characterSetAttribute, Option<TdProcedureParameterCaseSpecificAttribute> caseAttribute, Option<SqlLocalVariableAssignExpression> assignExpression) : base(ref locationInfo, variablesNames, dataType, assignExpression)
        {
            var init = InitToken;
            CharacterSetAttribute = characterSetAttribute;
            CaseAttribute = caseAttribute;
        }

        #region Constructor (isError)
        /// <summary>
        /// Leaves both attribute fields at their default Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalVariableDeclare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var init = InitToken;

        }
        #endregion

        #region Constructor (Text)
        /// <summary>
        /// Text-only node; both attribute fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TdLocalVariableDeclare(Sequence<PlainAtom> text) : base(text)
        {
            var init = InitToken;
        }
        #endregion

        #region Error
        /// <summary>
        /// Error node: forwards isError = true, and both attribute fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TdLocalVariableDeclare(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            var init = InitToken;
        }
        #endregion

        #region Constructor (PlainAtom)

        /// <summary>
        /// Wraps a single PlainAtom; the attribute fields are left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocalVariableDeclare(PlainAtom node) : base(node)
        {
            var init = InitToken;
        }
        #endregion


        #region Properties and indexers

        /// <summary>
        /// Identifies the node kind with the same TdConstants value that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LocalVariableDeclare; } }
        #endregion

        #region GetSlot methods
        /// <summary>
        /// Maps indices 0–4 to names, data type, character set, case and assignment expression. Any
        /// other index, negative included, throws ArgumentException. Empty Option members are
        /// handed to Option.Fill like present ones, so index 3 on a declaration without a case
        /// attribute still returns a result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(VariablesNames);
                case 1: {var value = DataType; return value.Fill(ref slot); }
                case 2: return CharacterSetAttribute.Fill(ref slot);
                case 3: return CaseAttribute.Fill(ref slot);
                case 4: {var value = AssignExpression; return value.Fill(ref slot); }
            }
            throw new ArgumentException("Index out of bounds");
        }
        #endregion

		#region SlotCount

        /// <summary>
        /// Gets the count of slots that represent this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled by GetSlot.
            get { return 5; }
        }
        #endregion


        #region Copy(member values)
        /// <summary>
        /// Each nullable Option parameter separates "keep" (null, the default) from "set": passing
        /// an empty Option clears that member, while leaving it out keeps the current value. For
        /// variablesNames null always means keep, so Copy cannot remove the name list. The new node
        /// is created through TdEmit, and TrackCopy then records it as a copy of this node, using
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLocalVariableDeclare Copy(SqlNameList variablesNames = null, Option<SqlTypeAttribute>? dataType = null, Option<TdProcedureParameterCharacterSetAttribute>? characterSetAttribute = null, Option<TdProcedureParameterCaseSpecificAttribute>? caseAttribute = null, Option<SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var n = TdEmit.Instance.CreateLocalVariableDeclare(variablesNames ?? VariablesNames, dataType.HasValue ? dataType.Value : DataType, characterSetAttribute.HasValue ? characterSetAttribute.Value : CharacterSetAttribute, caseAttribute.HasValue ? caseAttribute.Value : CaseAttribute, assignExpression.HasValue ? assignExpression.Value : AssignExpression);
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }
        #endregion

        
        #region Replace(children)

        /// <summary>
        /// Runs the context over every child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLocalVariableDeclare(ctx.Apply(VariablesNames), ctx.Apply(DataType), ctx.Apply(CharacterSetAttribute), ctx.Apply(CaseAttribute), ctx.Apply(AssignExpression));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        #region Services
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        #endregion

        /// <summary>
        /// Registered through MEF export as an ISerializerDelegate; Key exposes uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region Nested Serializer class

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLocalVariableDeclare>
                {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            } //End property Key

            /// <summary>
            /// Writes the names first, then the four Option members in slot order; CreateObject
            /// reads them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdLocalVariableDeclare node, SerializerContext ctx)
            {
                ctx.Write(node.VariablesNames);
                {var value = node.DataType; value.Serialize(ctx); }
                node.CharacterSetAttribute.Serialize(ctx);
                node.CaseAttribute.Serialize(ctx);
                {var value = node.AssignExpression; value.Serialize(ctx); }
            } //End child writer method

            protected override TdLocalVariableDeclare CreateObject(SerializerContext ctx)
            {
                // Reads the members in write order and calls the __filler constructor, so a null
                // name list read from the stream is not rejected here; a non-SqlNameList first
                // item makes the cast throw InvalidCastException.
                return new TdLocalVariableDeclare((SqlNameList)ctx.Read(), Option<SqlTypeAttribute>.Read(ctx), Option<TdProcedureParameterCharacterSetAttribute>.Read(ctx), Option<TdProcedureParameterCaseSpecificAttribute>.Read(ctx), Option<SqlLocalVariableAssignExpression>.Read(ctx), 0);
            }
        } //End Serializer class
        #endregion
        
        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623748435L;


        [ExcludeFromCodeCoverage]
        #region Nested Builder class
        public class Builder : CompoundBuilder<TdLocalVariableDeclare>
		{
            /// <summary>
            /// Each Member holds either a plain value or a child builder; BuildImpl builds the
            /// child builder when one is set and otherwise uses the value.
            /// </summary>
            private Member<SqlNameList> variablesNames;
            private Member<SqlTypeAttribute> dataType;
            private Member<TdProcedureParameterCharacterSetAttribute> characterSetAttribute;
            private Member<TdProcedureParameterCaseSpecificAttribute> caseAttribute;
            private Member<SqlLocalVariableAssignExpression> assignExpression;

            #region Constructor

            #region MKBuilderRemove
            /// <summary>
            /// With no origin, every member starts unset. Optional members are copied only when
            /// their Option holds a value, so absent attributes stay unset rather than being set to
            /// null.
            /// </summary>
            public Builder(TdLocalVariableDeclare origin = null) : base(origin)
            {
                if (origin == null) return;
                variablesNames.Value = origin.VariablesNames;
                if (origin.DataType.HasValue) dataType.Value = origin.DataType.Value;
                if (origin.CharacterSetAttribute.HasValue) characterSetAttribute.Value = origin.CharacterSetAttribute.Value;
                if (origin.CaseAttribute.HasValue) caseAttribute.Value = origin.CaseAttribute.Value;
                if (origin.AssignExpression.HasValue) assignExpression.Value = origin.AssignExpression.Value;
            }
            #endregion

            #endregion 

            
            public override int TypeId { get { return TdConstants.LocalVariableDeclare; } }
            public SqlNameList VariablesNames 
			{
				get { return variablesNames.Value; }
                set 
                {
                    // Unlike the other setters, this one rejects null, matching the constructors'
                    // validation of the name list.
                    variablesNames.SetValue(value ?? throw new ArgumentNullException("value", "VariablesNames value can't be null."), this);
                }
			}

            #region GetBuilder/SetBuilder VariablesNames

            /// <summary>
            /// Returns the builder stored for this member, passing the factory to GetBuilder; the
            /// caller edits the names through it, and BuildImpl builds it.
            /// </summary>
            public TBuilder GetVariablesNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref variablesNames);
            }

            /// <summary>
            /// Convenience overload that uses SqlNameList's own factory and builder types.
            /// </summary>
            public SqlNameList.Builder GetVariablesNamesBuilder()
            {
                return GetVariablesNamesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }

            /// <summary>
            /// Attaches an external builder, whose Build result BuildImpl then uses in place of the
            /// stored value.
            /// </summary>
            public void SetVariablesNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                variablesNames.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own field
            /// rather than a copy.
            /// </summary>
            public MemberProxy<SqlNameList> GetVariablesNamesSlot()
            {
                return CreateMemberProxy<Builder, SqlNameList>(this, builder => ref builder.variablesNames);
            }
			#endregion

            
			public SqlTypeAttribute DataType 
			{
				get { return dataType.Value; }
                set 
                {
                    // Null is accepted here and in the remaining setters, because these members
                    // are optional in the node.
                    dataType.SetValue(value, this);
                }
			}

            #region GetBuilder/SetBuilder DataType

            /// <summary>
            /// Works like GetVariablesNamesBuilder but for the data type; there is no parameterless
            /// overload for it.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTypeAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataType);
            }


            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTypeAttribute
            {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, SqlTypeAttribute>(this, builder => ref builder.dataType);
            }
			#endregion

            
			public TdProcedureParameterCharacterSetAttribute CharacterSetAttribute 
			{
				get { return characterSetAttribute.Value; }
                set 
                {
                    characterSetAttribute.SetValue(value, this);
                }
			}

            #region GetBuilder/SetBuilder CharacterSetAttribute

            public TBuilder GetCharacterSetAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdProcedureParameterCharacterSetAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches the builder for the character-set member, passing the factory to
                // GetBuilder, in the same way as the other members.
                return GetBuilder(factory, ref characterSetAttribute);
            }


            public void SetCharacterSetAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdProcedureParameterCharacterSetAttribute
            {
                characterSetAttribute.SetBuilder(builder, this);
            }

            public MemberProxy<TdProcedureParameterCharacterSetAttribute> GetCharacterSetAttributeSlot()
            {
                return CreateMemberProxy<Builder, TdProcedureParameterCharacterSetAttribute>(this, builder => ref builder.characterSetAttribute);
            }
			#endregion

            
			public TdProcedureParameterCaseSpecificAttribute CaseAttribute 
			{
				get { return caseAttribute.Value; }
                set 
                {
                    caseAttribute.SetValue(value, this);
                }
			}

            #region GetBuilder/SetBuilder CaseAttribute

            public TBuilder GetCaseAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdProcedureParameterCaseSpecificAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches the builder for the case member, passing the factory to GetBuilder, in
                // the same way as the other members.
                return GetBuilder(factory, ref caseAttribute);
            }


            public void SetCaseAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdProcedureParameterCaseSpecificAttribute
            {
                caseAttribute.SetBuilder(builder, this);
            }

            public MemberProxy<TdProcedureParameterCaseSpecificAttribute> GetCaseAttributeSlot()
            {
                return CreateMemberProxy<Builder, TdProcedureParameterCaseSpecificAttribute>(this, builder => ref builder.caseAttribute);
            }
			#endregion

            
			public SqlLocalVariableAssignExpression AssignExpression 
			{
				get { return assignExpression.Value; }
                set 
                {
                    assignExpression.SetValue(value, this);
                }
			}

            #region GetBuilder/SetBuilder AssignExpression

            public TBuilder GetAssignExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLocalVariableAssignExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Fetches the builder for the assignment-expression member, passing the factory to
                // GetBuilder, in the same way as the other members.
                return GetBuilder(factory, ref assignExpression);
            }


            public void SetAssignExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocalVariableAssignExpression
            {
                assignExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLocalVariableAssignExpression> GetAssignExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlLocalVariableAssignExpression>(this, builder => ref builder.assignExpression);
            }
			#endregion



            #region Build

            /// <summary>
            /// For each member, a set child builder wins over the stored value. With an origin, the
            /// result goes through Origin.Copy with CopyTrackerToken so the new node is linked to
            /// the origin. Otherwise TdEmit creates it, and any ArgumentNullException raised while
            /// building, for example from a name list that was never set, is turned into the
            /// exception returned by GetMissingMemberException.
            /// </summary>
            protected override TdLocalVariableDeclare BuildImpl()
            {
                if (Origin != null) return Origin.Copy(variablesNames.Builder?.Build() ?? variablesNames.Value, dataType.Builder?.Build() ?? dataType.Value, characterSetAttribute.Builder?.Build() ?? characterSetAttribute.Value, caseAttribute.Builder?.Build() ?? caseAttribute.Value, assignExpression.Builder?.Build() ?? assignExpression.Value, CopyTrackerToken);
                else try
                {
                    return TdEmit.Instance.LocalVariableDeclare(variablesNames.Builder?.Build() ?? variablesNames.Value, dataType.Builder?.Build() ?? dataType.Value, characterSetAttribute.Builder?.Build() ?? characterSetAttribute.Value, caseAttribute.Builder?.Build() ?? caseAttribute.Value, assignExpression.Builder?.Build() ?? assignExpression.Value);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion

		}// End of Builder class

		
       #endregion
        #region Initialization

        /// <summary>
        /// Runs before the first instance is created, so every instance constructor reads InitToken
        /// after it has been assigned.
        /// </summary>
        static TdLocalVariableDeclare()
        {
            InitToken = TdLanguageServices.InitToken;
        } //End static constructor
        #endregion
    } //End Class
} //End Namespace
