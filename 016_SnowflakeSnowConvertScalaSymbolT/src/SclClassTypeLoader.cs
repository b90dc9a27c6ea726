/*
 * Loads symbols for Scala class, trait and object definitions over several passes of a tree walk.
 * In the first pass, Visit1 pushes the definition's name onto the qualified-name and scope-name
 * stacks. It then creates a class symbol, or reuses a companion's, and adds it together with a
 * this value, its type parameters and a this(...) constructor that carries the class parameters;
 * ExitNode1 closes the scope and pops the stacks. In the second pass, Visit2 finds the symbol
 * again by simple name, reopens resolver and loader scopes for it, types the class parameters and
 * sets the this(...) functions to the class type, and ExitNode2 undoes the opening and pushes.
 * FinalVisit and FinalExitNode only reopen and close the two scopes.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclClassTypeLoader : SclLoaderDelegate<SclTmplDef>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void Visit1(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Push
        var name = node.GetName();

        // The names are pushed before the symbol is created, so ctx.CurrentQualifiedName read
        // below already includes this definition. CreateSymbol names the symbol with it, and
        // ChooseSymbol uses it to find an earlier companion with the same full name.
        ctx.QualifiedNameStack.Push(name);
        ctx.ScopeNameStack.Push(name);

        //Create symbol
        var type = CreateSymbol(node, ctx);

        //Choose symbol
        type = ChooseSymbol(node, ctx.CurrentQualifiedName, ctx, type);

        //Add to loader
        ctx.SymbolTableLoader.AddSymbol(type);

        //Push symbol
        ctx.ScopeSymbolStack.Push(type as ISclScopeSymbol);

        //Add inheritance dependency
        if (!ctx.InheritanceDependencyDict.ContainsKey(ctx.CurrentScopeSymbol.FullName))
        {
            // Only the first definition reaching a given full name registers an entry with no
            // parents. A companion visited later keeps the existing entry and does not add a
            // second one.
            ctx.InheritanceDependencyDict.Add(
                ctx.CurrentScopeSymbol.FullName, 
                new SymbolDependencyInfo(ctx.CurrentScopeSymbol, Array.Empty<ISclScopeSymbol>()));
        }

        //Add this symbol if it is not an object definition
        AddThisSymbol(node, ctx, type);

        //Add type parameter symbols
        var typeParamSymbolTypes = AddTypeParameterSymbols(node, ctx, type);

        //Add constructor symbol to scope
        AddConstructorSymbol(node, ctx, type, typeParamSymbolTypes);
    }

    /// <summary>
    /// Undoes Visit1. The three stacks must be popped in step with Visit1's pushes, or sibling
    /// definitions would be named under this one.
    /// </summary>
    protected override void ExitNode1(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Close loader scope
        MustCloseLoaderScope(ctx);

        //Pop
        ctx.QualifiedNameStack.Pop();
        ctx.ScopeNameStack.Pop();
        ctx.ScopeSymbolStack.Pop();
    }

    /// <summary>
    /// Second pass. The lookup is by simple name, so it depends on the enclosing scope being open.
    /// A class whose type is still unresolved gets a type here; type aliases are left alone in this
    /// branch.
    /// </summary>
    protected override void Visit2(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Get symbol
        var name = node.GetName();
        var sym = ctx.SymbolResolver.GetSymbol(name);
        
        //Resolve symbol type
        if (sym is ISclSymbolWithType symWithType
            && SclSymbolResolver.IsUnresolvedType(symWithType.ResolveType(ctx.SymbolResolver))
            && sym is not ISclTypeAliasSymbol)
        {
            // The type comes from what the resolver returns for the symbol's full name. A lookup
            // that is not a type symbol sets a null type.
            var t = ctx.SymbolResolver.GetSymbol(sym.FullName) as ISclTypeSymbol;
            symWithType.SetType(t);
        }
        else if (sym is null)
        {
            // A missing symbol gets an unresolved placeholder, so the scopes below still open and
            // the stacks stay balanced for ExitNode2.
            sym = GetUnresolvedSymbol(name, ctx, Enums.Origin.Source);
        }

        //Fake defined scopes
        try
        {
            // Both scopes open before the params are typed, so the constructor and param lookups
            // in Visit2ResolveTypeForParams run inside this class. Any failure here is printed and
            // rethrown.
            MustOpenResolverScope(name, ctx);
            MustOpenLoaderScope(sym as SclScopeSymbol, ctx);
            Visit2ResolveTypeForParams(node, ctx);

            //Push
            ctx.ScopeNameStack.Push(name);
            ctx.ScopeSymbolStack.Push(sym as ISclScopeSymbol);
            ctx.QualifiedNameStack.Push(name);
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex);
            throw;
        }

        //Resolve constructor return types
        ResolveReturnTypeForConstructors(sym as ISclTypeSymbol, ctx);
    }

    /// <summary>
    /// Closes the resolver scope, then the loader scope, the reverse of Visit2's opening order. It
    /// pops the same three stacks that Visit2 pushed.
    /// </summary>
    protected override void ExitNode2(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Fake defined close scopes
        try
        {
            MustCloseResolverScope(ctx);
            MustCloseLoaderScope(ctx);

            //Pop
            ctx.ScopeNameStack.Pop();
            ctx.ScopeSymbolStack.Pop();
            ctx.QualifiedNameStack.Pop();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            throw;
        }
    }

    /// <summary>
    /// The final pass only re-enters the class scopes, with the same placeholder fallback as
    /// Visit2. It pushes nothing onto the stacks, so FinalExitNode only closes scopes.
    /// </summary>
    protected override void FinalVisit(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Get symbol
        var name = node.GetName();
        var sym = ctx.SymbolResolver.GetSymbol(name);

        if (sym is null)
        {
            sym = GetUnresolvedSymbol(name, ctx, Enums.Origin.Source);
        }

        //Fake defined scopes
        MustOpenResolverScope(name, ctx);
        MustOpenLoaderScope(sym as SclScopeSymbol, ctx);
    }

    protected override void FinalExitNode(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        //Fake defined close scopes
        MustCloseResolverScope(ctx);
        MustCloseLoaderScope(ctx);
    }

    /// <summary>
    /// Builds a static-scope class symbol whose kind comes from GetSymbolKind. Its type is whatever
    /// type symbol is already registered under the current qualified name, or null if there is
    /// none.
    /// </summary>
    private ISclTypeSymbol CreateSymbol(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        var kind = GetSymbolKind(node);

        return new SclClassSymbol(
            name, 
            ctx.CurrentQualifiedName, 
            ctx.CurrentLibraryName, 
            ctx.CurrentPackageName, 
            ctx.CurrentOrigin, 
            kind, SclScopeKind.Static, 
            ctx.CurrentAccessModifier, 
            false,
            // Assign type if last symbol is a class (case class)
            ctx.SymbolResolver.GetSymbol(ctx.CurrentQualifiedName) as ISclTypeSymbol);
    }

    /// <summary>
    /// Adds a private, instance-scoped this value typed by the class's full name. Classes and
    /// traits always get one. An object gets one only when ChooseSymbol has marked its symbol
    /// CompanionClass or CompanionTrait. Example: class Foo followed by object Foo reuses the
    /// symbol as CompanionClass, so the object visit also adds Foo.this.
    /// </summary>
    private void AddThisSymbol(SclTmplDef node, ISclSymbolTableLoaderContext ctx, ISclTypeSymbol typeSymbol)
    {
        if (node is SclTmplDefObjectDef)
        {
            if (!typeSymbol.Kind.Equals(SclSymbolKind.CompanionClass))
            {
                if (!typeSymbol.Kind.Equals(SclSymbolKind.CompanionTrait))
                {
                    return;
                }
            }
        }
        
        var sym = new SclValSymbol(
            "this",
            ctx.CurrentQualifiedName + ".this",
            ctx.CurrentLibraryName,
            "",
            Enums.Origin.ThirdPartyLib,
            typeSymbol.FullName,
            SclScopeKind.Instance,
            AccessModifier.Private);
        ctx.SymbolTableLoader.AddSymbol(sym);
    }
    
    /// <summary>
    /// The guard parses as node is (ObjectDef or TraitDef), so objects and traits get no type
    /// params unless the symbol is a companion class. Duplicate names collapse through Distinct. In
    /// the first pass every name becomes an unbounded type-param symbol; in other phases, only
    /// names the resolver can't already find are added. Example: class Box[A] at p.Box adds
    /// p.Box.A.
    /// </summary>
    private ISclTypeSymbol[] AddTypeParameterSymbols(SclTmplDef node, ISclSymbolTableLoaderContext ctx, ISclTypeSymbol typeSymbol)
    {
        if (!typeSymbol.Kind.Equals(SclSymbolKind.CompanionClass) 
            && node is SclTmplDefObjectDef or SclTmplDefTraitDef)
        {
            return [];
        }
        
        var typeParamNames = node.GetTypeParamNames().Distinct().ToArray();
        var typeParamSymbolTypes = new List<ISclTypeSymbol>();

        foreach (var typeParamName in typeParamNames)
        {
            if (ctx.Phase == SclLoaderPhase.Visit_1 || ctx.SymbolResolver.GetSymbol(typeParamName) is null)
            {
                var name = typeParamName;
                var typeParam = new SclTypeParamSymbol(
                    name,
                    ctx.CurrentQualifiedName + "." + name,
                    ctx.CurrentLibraryName,
                    ctx.CurrentPackageName,
                    ctx.CurrentOrigin,
                    SclTypeParamBoundary.UnBound,
                    [],
                    null);
                ctx.SymbolTableLoader.AddSymbol(typeParam);
                typeParamSymbolTypes.Add(typeParam);
            }
        }
        
        return typeParamSymbolTypes.ToArray();
    }

    /// <summary>
    /// Adds a public instance function named this(...) whose type is the class symbol and whose
    /// name lists the full names of the param types. Each type name resolves through the resolver
    /// first, then through the type params just added. Names matching neither are dropped from both
    /// the name and the parameter list. Example: class Box[A](a: A, b: Unknown) at p.Box gives
    /// this(p.Box.A) with one parameter.
    /// </summary>
    private void AddConstructorSymbol(SclTmplDef node, ISclSymbolTableLoaderContext ctx, ISclTypeSymbol typeSymbol, IEnumerable<ISclTypeSymbol> typeParamSymbolTypes)
    {
        if (!typeSymbol.Kind.Equals(SclSymbolKind.CompanionClass) 
            && node is SclTmplDefObjectDef or SclTmplDefTraitDef)
        {
            return;
        }

        var paramTypes = node.GetParamTypes();
        
        var parameterTypesFullNames = paramTypes
            .Select(p => ctx.SymbolResolver.GetSymbol(p)?.FullName 
            ?? typeParamSymbolTypes.FirstOrDefault(t => t.Name == p)?.FullName)
            .Where(x => x is not null).ToArray();
        
        var parameterTypes = paramTypes
            .Select(p => ctx.SymbolResolver.GetSymbol(p) 
            ?? typeParamSymbolTypes.FirstOrDefault(t => t.Name == p))
            .Where(x => x is not null).ToArray();
        
        var eTypes = string.Join(",", parameterTypesFullNames);
        var fullTypesName = $"this({eTypes})";
        
        var constructorSym = new SclFunctionSymbol(
            fullTypesName,
            ctx.CurrentQualifiedName + "." + fullTypesName,
            ctx.CurrentLibraryName,
            ctx.CurrentPackageName,
            ctx.CurrentOrigin,
            typeSymbol,
            SclScopeKind.Instance,
            AccessModifier.Public,
            parameterTypes,
            parameterTypes.Length);
        
        // The class params are added after the constructor and before the MustCloseLoaderScope
        // below, which pairs with the loader scope that adding the constructor leaves open.
        ctx.SymbolTableLoader.AddSymbol(constructorSym);

        //Add class params as constructor params
        AddClassParamsAsConstructorParams(node, ctx);

        //Close loader scope
        MustCloseLoaderScope(ctx);
    }

    /// <summary>
    /// Only class definitions with at least one parameter clause contribute. Each param of every
    /// clause becomes an untyped param symbol named under the class, not the constructor, and keeps
    /// its written type in TypeFullNameFromAST for later resolution. A param is optional when it is
    /// declared optional or when the context marks the current params as implicit. Example: class
    /// Box(n: Int) at p.Box gives p.Box.n with TypeFullNameFromAST p.Box.Int.
    /// </summary>
    private void AddClassParamsAsConstructorParams(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        if (node is not SclTmplDefClassDef classDef
            || classDef.ClassDef.ClassParamClauses is not {HasValue: true, Value.ClassParamClause.Count: > 0 })
        {
            return;
        }

        foreach (var paramClause in classDef.ClassDef.ClassParamClauses.Value.ClassParamClause)
        {
            // A clause with no params yields an empty sequence rather than null.
            var paramss = paramClause.ClassParams.Value?.ClassParamSeq ?? Enumerable.Empty<SclClassParam>();

            foreach (var param in paramss)
            {
                var name = param.GetName();
                var paramSymbol = new SclParamSymbol(
                    name,
                    ctx.CurrentQualifiedName + "." + name,
                    ctx.CurrentLibraryName,
                    ctx.CurrentPackageName,
                    ctx.CurrentOrigin,
                    null,
                    ctx.IsCurrentParamImplicit, 
                    false, 
                    param.IsOptional || ctx.IsCurrentParamImplicit, 
                    param.HasAsterisk)
                {
                    TypeFullNameFromAST = ctx.CurrentQualifiedName + "." + param.GetTypeName()
                };

                ctx.SymbolTableLoader.AddSymbol(paramSymbol);
            }
        }
    }

    /// <summary>
    /// Rebuilds the constructor name from resolver lookups only; type params are not consulted. It
    /// then enters the constructor's scopes and types each class param: an unresolved param takes
    /// the symbol named by its written type, or else an unresolved placeholder, and a resolved
    /// param has its resolved type set again.
    /// </summary>
    private void Visit2ResolveTypeForParams(SclTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        if (node is not SclTmplDefClassDef classDef
            || classDef.ClassDef.ClassParamClauses is not { HasValue: true, Value.ClassParamClause.Count: > 0 })
        {
            return;
        }

        //Resolve types
        var parameterTypes = node.GetParamTypes()
            .Select(p => ctx.SymbolResolver.GetSymbol(p))
            .Where(x => x is not null).ToArray();
        
        var eTypes = string.Join(",", parameterTypes.Select(x => x.FullName));
        var fullTypesName = $"this({eTypes})";
        
        // If the signature differs from the first pass (for example a type resolves now but did
        // not then), the first constructor declared in this scope is used instead.
        var constructorSym = ctx.SymbolResolver.GetSymbol(fullTypesName)
            ?? ctx.SymbolResolver.GetSymbols().OfType<ISclFunctionSymbol>().FirstOrDefault(s => s.Name.StartsWith("this("));
        // When no constructor is found, the params stay untyped and the method returns before
        // opening any scope.
        if (constructorSym is null)
        {
            Console.WriteLine($"symbol '{fullTypesName}' can't be resolved at Visit2 of method 'ResolveTypeForParams' for node '{node.GetName()}'");
            return;
        }

        MustOpenResolverScope(constructorSym.Name, ctx);
        MustOpenLoaderScope(constructorSym as SclScopeSymbol, ctx);
        
        foreach (var paramClause in classDef.ClassDef.ClassParamClauses.Value.ClassParamClause)
        {
            var paramss = paramClause.ClassParams.Value?.ClassParamSeq ?? Enumerable.Empty<SclClassParam>();
            
            foreach (var param in paramss)
            {
                if (ctx.SymbolResolver.GetSymbol(param.GetName()) is ISclParamSymbol paramSymbol)
                {
                    var type = paramSymbol.ResolveType(ctx.SymbolResolver);
                    if (paramSymbol is not null && SclSymbolResolver.IsUnresolvedType(type))
                    {
                        var typeName = param.GetTypeName();
                        var res = ctx.SymbolResolver.GetSymbol(typeName) as ISclTypeSymbol;
                        res ??= GetUnresolvedSymbol(typeName, ctx, Enums.Origin.Source);
                        paramSymbol.SetType(res);
                    }
                    else
                    {
                        paramSymbol.SetType(type);
                    }
                }
            }
        }

        if (constructorSym is ISclScopeSymbol)
        {
            MustCloseLoaderScope(ctx);
            MustCloseResolverScope(ctx);
        }
    }
    
    /// <summary>
    /// Sets the type of every this(...) function the resolver returns to the class symbol. The
    /// value may be null when the looked-up symbol is not a type.
    /// </summary>
    private void ResolveReturnTypeForConstructors(ISclTypeSymbol? typeSymbol, ISclSymbolTableLoaderContext ctx)
    {
        foreach (var symbol in ctx
            .SymbolResolver
            .GetSymbols()
            .OfType<ISclFunctionSymbol>()
            .Where(s => s.Name.StartsWith("this(")))
        {
            symbol.SetType(typeSymbol);
        }
    }

    /// <summary>
    /// An existing class symbol with the same full name is reused only when IsCompanionCase reports
    /// a pairing, and its Kind is updated in place. In every other case the new symbol is returned.
    /// Example: trait T, then object T, returns the trait's symbol with Kind CompanionTrait.
    /// </summary>
    private ISclTypeSymbol ChooseSymbol(SclTmplDef node, string fullName, ISclSymbolTableLoaderContext ctx, ISclTypeSymbol newSymbol)
    {
        if (GetCandidate(fullName, ctx) is ISclClassSymbol candidate)
        {
            var isCompanionCase = IsCompanionCase(node, candidate);
            if (!isCompanionCase.Equals(SclSymbolKind.Type))
            {
                candidate.Kind = isCompanionCase;
                return candidate;
            }
        }
        return newSymbol;
    }

    private ISclTypeSymbol? GetCandidate(string fullName, ISclSymbolTableLoaderContext ctx)
    {
        return ctx.SymbolResolver.GetSymbol(fullName) as ISclTypeSymbol;
    }

    private SclSymbolKind GetSymbolKind(SclTmplDef node)
    {
        return node switch
        {
            SclTmplDefObjectDef => SclSymbolKind.Object,
            SclTmplDefClassDef => SclSymbolKind.Class,
            SclTmplDefTraitDef => SclSymbolKind.Trait,
            _ => SclSymbolKind.Type,
        };
    }

    /// <summary>
    /// Type is the no-match result. An existing Object pairs with a class or trait node, and an
    /// object node pairs with an existing Trait or Class. Two classes with one name, or a symbol
    /// that is already a companion, give Type.
    /// </summary>
    private SclSymbolKind IsCompanionCase(SclTmplDef node, ISclClassSymbol sym)
    {
        if (sym.Kind.Equals(SclSymbolKind.Object))
        {
            if (node is SclTmplDefClassDef)
            {
                return SclSymbolKind.CompanionClass;
            }
            else if (node is SclTmplDefTraitDef)
            {
                return SclSymbolKind.CompanionTrait;
            }
        }
        else if (node is SclTmplDefObjectDef)
        {
            if (sym.Kind.Equals(SclSymbolKind.Trait))
            {
                return SclSymbolKind.CompanionTrait;
            }
            else if (sym.Kind.Equals(SclSymbolKind.Class))
            {
                return SclSymbolKind.CompanionClass;
            }
        }

        return SclSymbolKind.Type;
    }
}
