/*
 * Exposes a mutable list where extra procedure compounds are collected during generation.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public interface IProcedureGenerationContext
{
    List<ICompound> AdditionalProcedures { get; }
}
