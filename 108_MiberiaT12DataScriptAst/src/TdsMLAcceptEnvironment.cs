/*
 * Represents a syntax-tree node with three required children: an environment keyword, a variable
 * keyword and an identifier for the variable name. It also supplies the plumbing the Zenletia AST
 * framework expects of a compound node. The internal constructors run MemberValidation before
 * storing fields, while the protected overloads store values unchecked for the serializer and for
 * error nodes. GetSlot, Replace and the serializer all handle the children in the fixed order
 * Environment, Variable, VariableName. New nodes come from TdsEmit, either directly, through Copy
 * and Replace, or through the Builder, which either edits an existing node or assembles a fresh
 * one.
 */
#pragma warning disable 108, 109, 1591
#nullable enable

namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    
    
    /// <summary>
    /// Instances made through the internal constructors always have all three children non-null,
    /// because MemberValidation throws before any field is stored.
    /// </summary>
    public class TdsMLAcceptEnvironment : TdsCompound
    {
        public readonly TdsMLEnvironmentKeyword Environment;
        
        public readonly TdsMLVariableKeyword Variable;
        
        public readonly TdsIdent VariableName;
        
        public const string NodeName = "MLAcceptEnvironment";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key so the serialization framework can tell this node type's
        /// records apart from those of other node types.
        /// </summary>
        private const long uniqueKey = 639276723738978264L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLAcceptEnvironment(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName) : 
            this(MemberValidation(environment, variable, variableName) ? environment : null, variable, variableName, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName)
        {
            // Checks in the order Environment, Variable, VariableName and names only the first
            // null one; for example, with Environment set and both others null, the exception
            // names Variable.
            string memberName = environment is null ? "Environment" : variable is null ? "Variable" : variableName is null ? "VariableName" : null;
            if ((memberName is not null))
            {
                throw new System.ArgumentNullException(memberName, "TdsMLAcceptEnvironment must not contain null members.");
            }
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptEnvironment(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName, int __filler) : 
                base(0)
        {
            this.Environment = environment;
            this.Variable = variable;
            this.VariableName = variableName;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TdsMLAcceptEnvironment(TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(environment, variable, variableName) ? environment : null, variable, variableName)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptEnvironment(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsMLEnvironmentKeyword environment, TdsMLVariableKeyword variable, TdsIdent variableName) : 
                base(ref locationInfo, false)
        {
            this.Environment = environment;
            this.Variable = variable;
            this.VariableName = variableName;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptEnvironment(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLAcceptEnvironment(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TdsMLAcceptEnvironment(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdsMLAcceptEnvironment(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdsConstants.MLAcceptEnvironment;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Indexes 0 to 2 follow the field order and must agree with SlotCount of 3; any other
            // index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Environment);
                case 1:
                    return slot.Fill(this.Variable);
                case 2:
                    return slot.Fill(this.VariableName);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<TdsMLAcceptEnvironment, Builder> Factory
        {
            get
            {
                // Created on first access; later accesses return the same factory instance.
                return factory ??= new NodeFactory();
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TdsMLAcceptEnvironment Copy(TdsMLEnvironmentKeyword environment = null, TdsMLVariableKeyword variable = null, TdsIdent variableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current child, so Copy can replace children but
            // never clear one; for example Copy(variableName: x) keeps Environment and Variable
            // and swaps only the name.
            TdsMLAcceptEnvironment copy = TdsEmit.Instance.CreateMLAcceptEnvironment(((environment is null) 
                        ? this.Environment
                        : environment), ((variable is null) 
                        ? this.Variable
                        : variable), ((variableName is null) 
                        ? this.VariableName
                        : variableName));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the replacer context, in slot
            // order.
            return TdsEmit.Instance.CreateMLAcceptEnvironment(ctx.Apply(this.Environment), ctx.Apply(this.Variable), ctx.Apply(this.VariableName));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsMLAcceptEnvironment, Builder>
        {
            /// <summary>
            /// Both error-node overloads route to the protected constructors that leave every child
            /// unset.
            /// </summary>
            protected override TdsMLAcceptEnvironment CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsMLAcceptEnvironment(ref location);
            }
            protected override TdsMLAcceptEnvironment CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsMLAcceptEnvironment(text);
            }
            public override Builder CreateBuilder(TdsMLAcceptEnvironment node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover this serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLAcceptEnvironment>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdsMLAcceptEnvironment node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject: Environment,
                // Variable, VariableName.
                ctx.Write<TdsMLEnvironmentKeyword>(node.Environment);
                ctx.Write<TdsMLVariableKeyword>(node.Variable);
                ctx.Write<TdsIdent>(node.VariableName);
            }
            
            protected override TdsMLAcceptEnvironment CreateObject(SerializerContext ctx)
            {
                // Reads the children back in write order and uses the unchecked constructor, so a
                // deserialized node does not pass through MemberValidation.
                return new TdsMLAcceptEnvironment(((TdsMLEnvironmentKeyword)(ctx.Read())), ((TdsMLVariableKeyword)(ctx.Read())), ((TdsIdent)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsMLAcceptEnvironment>
        {
            /// <summary>
            /// Pending child values, copied from the origin when the builder edits an existing
            /// node, otherwise null until set.
            /// </summary>
            private TdsMLEnvironmentKeyword environment;
            
            private TdsMLVariableKeyword variable;
            
            private TdsIdent variableName;
            
            public Builder(TdsMLAcceptEnvironment origin = null) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    this.environment = origin.Environment;
                    this.variable = origin.Variable;
                    this.variableName = origin.VariableName;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.MLAcceptEnvironment;
                }
            }
            
            public TdsMLEnvironmentKeyword Environment
            {
                get
                {
                    return this.environment;
                }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null is allowed
                    // and makes BuildImpl keep the origin's Environment, because Copy treats null
                    // as unchanged. The other two setters follow the same rule.
                    if ((this.Origin is null && value is null))
                    {
                        throw new System.ArgumentNullException("value", "Environment value can\'t be null.");
                    }
                    this.environment = value;
                    this.SetModified();
                }
            }
            
            public TdsMLVariableKeyword Variable
            {
                get
                {
                    return this.variable;
                }
                set
                {
                    if ((this.Origin is null && value is null))
                    {
                        throw new System.ArgumentNullException("value", "Variable value can\'t be null.");
                    }
                    this.variable = value;
                    this.SetModified();
                }
            }
            
            public TdsIdent VariableName
            {
                get
                {
                    return this.variableName;
                }
                set
                {
                    if ((this.Origin is null && value is null))
                    {
                        throw new System.ArgumentNullException("value", "VariableName value can\'t be null.");
                    }
                    this.variableName = value;
                    this.SetModified();
                }
            }
            
            protected override TdsMLAcceptEnvironment BuildImpl()
            {
                // With an origin the result is a copy in which null children fall back to the
                // origin's values.
                if ((this.Origin is not null))
                {
                    return this.Origin.Copy(this.environment, this.variable, this.variableName, this.CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLAcceptEnvironment(this.environment, this.variable, this.variableName);
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing child surfaces from the emitter as ArgumentNullException and is
                    // turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
