/*
 * Builds an Oracle insertion-target node that has one table-factor child, and edits that child.
 * The constructor seeds the tableExpression member from an existing node. The property, the
 * builder accessors and the slot proxy all read or write that same member. BuildImpl turns the
 * member back into a node: with an origin it copies the origin, and without one it emits a fresh
 * node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    
    partial class OraInsertionTargetTableExpression
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInsertionTargetTableExpression>
        {
            /// <summary>
            /// The single member behind every accessor here; GetBuilder and the slot proxy both
            /// take it by ref rather than as a value.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlTableFactor> tableExpression;
            public Builder(OraInsertionTargetTableExpression origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's child so TableExpression reads the
                    // existing value before any edit; unlike the setter, no builder is passed
                    // along.
                    tableExpression.Value = origin.TableExpression;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.InsertionTargetTableExpression;
                }
            }
            public Miberia.AnsiSql.AST.SqlTableFactor TableExpression
            {
                get
                {
                    return tableExpression.Value;
                }
                set
                {
                    // Null is rejected at assignment, before any build is attempted.
                    tableExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TableExpression value can't be null."), this);
                }
            }
            public TBuilder GetTableExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlTableFactor
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlTableFactor, TNode, TBuilder>(factory, ref tableExpression);
            }
            
            public void SetTableExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlTableFactor
            {
                tableExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<Miberia.AnsiSql.AST.SqlTableFactor> GetTableExpressionSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlTableFactor>(this, bldr => ref bldr.tableExpression);
            }
            
            protected override OraInsertionTargetTableExpression BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is the origin copied with the member's current
                    // value; CopyTrackerToken is handed to Copy, which passes it to TrackCopy.
                    return Origin.Copy(tableExpression.GetValue(), CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.InsertionTargetTableExpression(tableExpression.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception built from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
