/*
 * Removes BQSnapshotTableScope nodes from the converted tree through the base removal delegate,
 * adding no condition of its own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSnapshotTableScopeReplacer : BaseRemoveNodeReplacer<BQSnapshotTableScope, BQToSnowContext> {}
