/*
 * Declares the children and the slot layout of the EVERY partition element node: the EVERY
 * keyword, a parenthesis pair, an optional data type and a value expression. GetSlot and SlotCount
 * let tree walkers reach these children by index.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{  
    // elem: '(' EVERY '(' data_type ( expr ) ')' ')'
    public partial class GPEveryPartitionElement : GPCompound
    {
        public const string NodeName = "EveryPartitionElement";
        public readonly SqlKeyword Every;

        public readonly SqlPunctuator Lpar;
        public readonly Option<SqlDataType> DataType;
        public readonly SqlExpr Value;
        public readonly SqlPunctuator Rpar;


        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.EveryPartitionElement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order from 0 to 4. Slot 2 is filled through the Option's own
            // Fill because DataType may be absent. Any index outside 0–4 throws.
            return index switch
            {
                0 => slot.Fill(this.Every),
                1 => slot.Fill(this.Lpar),
                2 => this.DataType.Fill(ref slot),
                3 => slot.Fill(this.Value),
                4 => slot.Fill(this.Rpar),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;        
    }
}
