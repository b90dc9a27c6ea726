/*
 * Applies the shared template loader to trait templates, so traits record what they extend too.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclTraitTemplateLoader : SclBaseTemplateLoader<SclTraitTemplateOptTraitTemplate>;
