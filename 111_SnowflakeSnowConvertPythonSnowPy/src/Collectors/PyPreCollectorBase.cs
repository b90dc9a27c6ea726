/*
 * Base for collectors of compound Python nodes that work against the pre-collection context
 * instead of the full collector context.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors;

public abstract class PyPreCollectorBase<TNode> : CollectorBase<TNode, IPreCollectionContext> where TNode : class, IPyCompound;
