/*
 * Holds a statement made of five required tokens in fixed order: a dollar punctuator, an opening
 * parenthesis, a less-than operator, a file name identifier and a closing parenthesis. The
 * validating constructors reject any null member before chaining to the storing constructors.
 * GetSlot and the nested Serializer use that same order, and Replace rebuilds the node from all
 * five. Builder lets only the file name change: with an origin it copies the node and keeps the
 * four punctuation tokens, and without one it asks TdsEmit to produce a statement from the name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsExecuteFile : TdsStat, IBteqAst
	{
        public readonly TdsPunctuator Dollar;
        public readonly TdsPunctuator Lpar;
        public readonly TdsOperator LessThan;
        public readonly TdsIdent FileName;
        public readonly TdsPunctuator Rpar;
    
		#region Static members
        public const string NodeName = "ExecuteFile";

        private const long uniqueKey = 639276723738537404L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExecuteFile(TdsPunctuator dollar, TdsPunctuator lpar, TdsOperator lessThan, TdsIdent fileName, TdsPunctuator rpar): 
            this(MemberValidation(dollar, lpar, lessThan, fileName, rpar) ? dollar : null, 
                lpar, lessThan, fileName, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsPunctuator dollar, TdsPunctuator lpar, TdsOperator lessThan, TdsIdent fileName, TdsPunctuator rpar)
        {
            // Checks the members in declaration order and reports only the first null one; for
            // example, a null lpar together with a null rpar gives the name Lpar.
            string name = dollar == null ? "Dollar"
                       : lpar == null ? "Lpar"
                       : lessThan == null ? "LessThan"
                       : fileName == null ? "FileName"
                       : rpar == null ? "Rpar"
                       : null;

            if (name != null)
                throw new System.ArgumentNullException(name, "TdsExecuteFile must not contain null members.");

            return true;

        }
        #endregion

        /// <summary>
        /// Assigns without checks; called by the validating overload and directly by the
        /// serializer, which does not validate again.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExecuteFile(TdsPunctuator dollar, TdsPunctuator lpar, TdsOperator lessThan, TdsIdent fileName, TdsPunctuator rpar, int __filler) : 
            base(0)
        {
            this.Dollar = dollar;
            this.Lpar = lpar;
            this.LessThan = lessThan;
            this.FileName = fileName;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation step, but keeps locationInfo for the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExecuteFile(TdsPunctuator dollar, TdsPunctuator lpar, TdsOperator lessThan, TdsIdent fileName, TdsPunctuator rpar, ref LocationInfo locationInfo):
            this(ref locationInfo, 
                MemberValidation(dollar, lpar, lessThan, fileName, rpar) ? dollar : null, 
                lpar, lessThan, fileName, rpar
        )
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExecuteFile(ref LocationInfo locationInfo, TdsPunctuator dollar, TdsPunctuator lpar, TdsOperator lessThan, TdsIdent fileName, TdsPunctuator rpar):
            base(ref locationInfo,
                false
        )
        {
            this.Dollar = dollar;
            this.Lpar = lpar;
            this.LessThan = lessThan;
            this.FileName = fileName;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExecuteFile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsExecuteFile(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; all five child fields stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsExecuteFile(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExecuteFile(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ExecuteFile;
    
        /// <summary>
        /// Slots 0 to 4 follow the token order and match SlotCount; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Dollar);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.LessThan);
                case 3:
                    return slot.Fill(this.FileName);
                case 4:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsExecuteFile, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExecuteFile, TdsExecuteFile.Builder>
        {
            protected override TdsExecuteFile CreateErrorNode(ref LocationInfo location)
            {
                return new TdsExecuteFile(ref location);
            }

            protected override TdsExecuteFile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsExecuteFile(text);
            }

            public override Builder CreateBuilder(TdsExecuteFile node) => new Builder(node);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsExecuteFile>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsExecuteFile node, SerializerContext ctx)
            {
                ctx.Write(node.Dollar);
                ctx.Write(node.Lpar);
                ctx.Write(node.LessThan);
                ctx.Write(node.FileName);
                ctx.Write(node.Rpar);
            }

            protected override TdsExecuteFile CreateObject(SerializerContext ctx) 
            {
                // Each cast relies on the stream holding the types in the order WriteChildren
                // wrote them.
                TdsPunctuator Dollar = (TdsPunctuator)ctx.Read();
                TdsPunctuator Lpar = (TdsPunctuator)ctx.Read();
                TdsOperator LessThan = (TdsOperator)ctx.Read();
                TdsIdent FileName = (TdsIdent)ctx.Read();
                TdsPunctuator Rpar = (TdsPunctuator)ctx.Read();
                return new TdsExecuteFile(Dollar, Lpar, LessThan, FileName, Rpar, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExecuteFile>
        {
            /// <summary>
            /// Only editable part; the punctuation tokens come from the origin or from TdsEmit.
            /// </summary>
            private TdsIdent fileName;

            public Builder(TdsExecuteFile origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.fileName = origin.FileName;
                }
            }

            public override int TypeId => TdsConstants.ExecuteFile;
            
            public TdsIdent FileName
            { 
                get => this.fileName; 
                set
                {
                    // Null is refused only without an origin, because a new node then has no name
                    // to fall back on. With an origin, null means keep the origin's name, since
                    // Copy uses fileName ?? FileName.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "FileName value can't be null.");
                    
                    this.fileName = value;
                    SetModified(); 
                } 
            }
            protected override TdsExecuteFile BuildImpl()
            {
                // Example: over a node whose FileName is X, an untouched builder passes X to Copy
                // and gets an equivalent node; setting a new name swaps only that child.
                if (this.Origin != null)
                    return this.Origin.Copy(this.fileName, CopyTrackerToken);
                    
                try 
                {
                    // An ArgumentNullException from TdsEmit is rethrown through
                    // GetMissingMemberException.
                    return TdsEmit.Instance.ExecuteFile(this.fileName, this.Comments);
                }
    	        catch (ArgumentNullException ex) 
                {
                    throw this.GetMissingMemberException(ex);
    	        }
            }
        }
		#region Overrides
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExecuteFile Copy(
            TdsIdent fileName = default(TdsIdent),
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Reuses the four punctuation children as they are and takes the given file name only
            // when it is not null.
            TdsExecuteFile result = TdsEmit.Instance.CreateExecuteFile(
                this.Dollar,
                this.Lpar,
                this.LessThan,
                fileName ?? this.FileName,
                this.Rpar
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through ctx.Apply in slot order and builds a new node from the
            // results.
            return TdsEmit.Instance.CreateExecuteFile(
				ctx.Apply(this.Dollar),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.LessThan),
				ctx.Apply(this.FileName),
				ctx.Apply(this.Rpar)
			);
        }
		#endregion
    }
}
