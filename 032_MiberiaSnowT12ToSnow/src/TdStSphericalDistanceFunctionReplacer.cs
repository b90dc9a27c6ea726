/*
 * Rewrites ST_SPHERICALDISTANCE calls into target expressions. It accepts two call shapes: a
 * method call on a cast, where the cast is the first point and the single argument is the second,
 * and a qualified name whose left part is the first point. The cast shape becomes HAVERSINE(...)
 * multiplied by 1000 when both casts target ST_GEOMETRY and each operand is a concatenation of at
 * least four parts. The qualified shape always becomes ST_DISTANCE with an issue note. Any cast
 * shape that cannot be converted is kept as it is, decorated with an issue, and its original node
 * is marked Pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdStSphericalDistanceFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Suffix appended to the function name in the issue text added when the cast shape cannot
        /// be converted.
        /// </summary>
        private const string WithCast = $" WITH CAST WITH LITERAL EXPRESSION";
        private const int KilometersToMeters = 1000;
        private const string StGeometry = "ST_GEOMETRY";
        public override PriorityLevel SCPriority => PriorityLevel.ReplaceWithAdditionalElements;

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            switch (node.Name)
            {
                // Method-call shape: the name must match exactly, ignoring case, on the first
                // access step.
                case TdJsonEntityReference jsonEntityReference:
                    var originalName = NamingUtils.GetNonTopLevelObjectName(jsonEntityReference.JsonAccessSequence.First);
                    if (!originalName.Equals("ST_SPHERICALDISTANCE", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    // Only this branch touches the visitor, passing false to SkipChildren before
                    // the node is accepted.
                    context.Visitor.SkipChildren(false);
                    return true;
                
                case SqlQualifiedNameExpr nameExpr:
                    // Unlike the cast shape, this is a substring test on the upper-cased name, so
                    // any name that contains ST_SPHERICALDISTANCE matches.
                    return NamingUtils.GetNonTopLevelObjectName(nameExpr).ToUpper()
                        .Contains("ST_SPHERICALDISTANCE");
                
                default:
                    return false;
            }
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            
            SqlExpr node2Return = null;
            
            if (node.Name is TdJsonEntityReference jsonEntityReference)
            {
                node2Return = TryConverSphericalDistanceWithCastArguments(node, jsonEntityReference);
            }
            else if(node.Name is SqlQualifiedNameExpr nameExpr)
            {
                node2Return = ConverSphericalDistanceWithQualifiedNameArguments(node, ctx, nameExpr);
            }

            // Only the cast path can yield null here, because the qualified-name conversion always
            // builds a node.
            if (node2Return == null)
            {
                var node2 = node;
                EwiProcessor.AddEwiDecoration(node2, ctx, IssueName.SphericalDistanceWithCast, CommentPos.Start, "ST_SPHERICALDISTANCE" + WithCast);

                ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);

                return node2;
            }
            
            return node2Return;
        }

        private SqlExpr ConverSphericalDistanceWithQualifiedNameArguments(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, SqlQualifiedNameExpr nameExpr)
        {
            // The qualifier becomes the first ST_DISTANCE argument and the call's first argument
            // becomes the second; any further arguments are dropped.
            var point1 = Sql.Argument(nameExpr.Left);
            var point2 = node.ArgumentList.Arguments.First;
            
            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { point1, point2 });
            
            var tdStSphericalDistanceFunctionReplacer = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("ST_DISTANCE")), argumentList);

            EwiProcessor.AddEwiDecoration(tdStSphericalDistanceFunctionReplacer, ctx, IssueName.StSphericalDistanceArgumentCastRemoved, CommentPos.Start);
            
            return tdStSphericalDistanceFunctionReplacer;
        }

        private SqlExpr TryConverSphericalDistanceWithCastArguments(SqlFunctionExpr node, TdJsonEntityReference jsonEntityReference)
        {
            var leftArgCast = jsonEntityReference.JsonExpr as SqlCastSpecification;
            var rightArgCast = ((SqlArgument)node.ArgumentList.Arguments.First).Expr as SqlCastSpecification;
            var isLeftSetToStGeometryType = CastSpecificationUtils.GetTargetDataType(leftArgCast)
                .GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed).Equals(StGeometry, StringComparison.OrdinalIgnoreCase);
            
            var isRightSetToStGeometryType = CastSpecificationUtils.GetTargetDataType(rightArgCast)
                .GetName(NameFormat.UpperCase | NameFormat.BracketsIfNeed).Equals(StGeometry, StringComparison.OrdinalIgnoreCase);
            
            SqlExpr haversineExpression = null;
            
            // All four conditions must hold; otherwise the method returns null and NewNode falls
            // back to the issue decoration.
            if (leftArgCast != null
                && rightArgCast != null
                && isLeftSetToStGeometryType
                && isRightSetToStGeometryType)
            {
                var argList = TransformArguments(leftArgCast, rightArgCast);
                
                if(argList != null)
                {
                    haversineExpression = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("HAVERSINE")), argList);

                    // Scales the HAVERSINE result by 1000, the KilometersToMeters constant.
                    haversineExpression = Sql.Mult(haversineExpression,
                        Sql.SignedNumericLiteral(KilometersToMeters));
                }
                
            }

            return haversineExpression;
        }

        /// <summary>
        /// Flattens only a left-nested chain: ((a||b)||c)||d gives [a, b, c, d], while a
        /// concatenation on a right side stays as one element.
        /// </summary>
        private List<IAst> ConcatToList(SqlConcatenation node)
        {
            if (node.Left is SqlConcatenation leftConcat)
            {
                List<IAst> l = ConcatToList(leftConcat);
                l.Add(node.Right);
                return l;
            }

            return new List<IAst>
            {
                node.Left,
                node.Right
            };
        }

        private List<IAst> ExtractPoints(IAst point)
        {
            if (point is SqlConcatenation concat)
            {
                return ConcatToList(concat);
            }

            // Any operand that is not a concatenation gives null, which makes TransformArguments
            // give up.
            return null;
        }

        private SqlArgumentList TransformArguments(SqlCastSpecification leftCast, SqlCastSpecification rightCast)
        {
            IAst leftPointExpression = leftCast.CastOperand.Operand.Value1;
            IAst rightPointExpression = rightCast.CastOperand.Operand.Value1;

            List<IAst> firstPointTokens = ExtractPoints(leftPointExpression);
            List<IAst> secondPointTokens = ExtractPoints(rightPointExpression);
            
            // Fewer than four parts on either side gives null, so HAVERSINE is not built.
            if (firstPointTokens == null || secondPointTokens == null
                || firstPointTokens.Count < 4 || secondPointTokens.Count < 4)
            {
                return null;
            }

            // For a point flattened to [a, b, c, d, e], d comes before b; the first point's two
            // arguments precede the second point's.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument((SqlExpr)firstPointTokens[3]),
                Sql.Argument((SqlExpr)firstPointTokens[1]),
                Sql.Argument((SqlExpr)secondPointTokens[3]),
                Sql.Argument((SqlExpr)secondPointTokens[1])
            };

            return Sql.ArgumentList(arguments);
        }
        
    }
    
}
