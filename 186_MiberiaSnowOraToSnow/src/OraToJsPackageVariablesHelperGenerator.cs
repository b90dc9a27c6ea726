/*
 * Generates the JavaScript helper that keeps converted Oracle package variables in the database
 * through SQL calls. A StateManager constructor is emitted once. It declares local functions that
 * tag each value with a one-character type prefix, write it with SETVARIABLE, read it back with
 * GETVARIABLE and remove the tag, and it then returns a Proxy over the new object. The proxy
 * serves unknown properties from a per-instance cache, loading each one from the database on first
 * read, and records writes in that cache. Each used package gets a variable bound to such a proxy,
 * and the saveState statements later write every cached entry back to the database.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public static class OraToJsPackageVariablesHelperGenerator
{
    /// <summary>
    /// These names appear verbatim in the emitted JavaScript, and the emitted functions call each
    /// other through them, so changing one constant changes every reference to it at once.
    /// </summary>
    private const string VarName = "varName";
    private const string VarPackageName = "varPackageName";
    private const string FixedValue = "fixedValue";
    private const string PackageName = "packageName";
    private const string GetTypeChar = "getTypeChar";
    private const string KeepInCache = "keepInCache";
    private const string ReadVar = "readVar";
    private const string SaveVar = "saveVar";
    private const string Key = "key";
    private const string Prefix = "prefix";
    private const string Rest = "rest";
    private const string RsProxy = "rsProxy";
    private const string Cache = "cache";
    private const string C = "c";
    private const string StateManager = "StateManager";
    private const string SaveState = "saveState";
    private const string Deserialize = "deserialize";

    /// <summary>
    /// The question marks are bound by position from the array argument: SETVARIABLE receives the
    /// qualified name and then the tagged value, and GETVARIABLE receives only the qualified name.
    /// </summary>
    private const string SetVariableStatement = "SELECT SETVARIABLE(?,?)";
    private const string GetVariableStatement = "SELECT GETVARIABLE(?)";
    
    /// <summary>
    /// Expands to the template text ${packageName}.${varName}, so package "pkg" and variable "x"
    /// give the database key "pkg.x".
    /// </summary>
    private static readonly string PackageVariableNameInterpolation = $"${{{PackageName}}}.${{{VarName}}}";
    /// <summary>
    /// Expands to ${getTypeChar(value)}${fixBind(value)}, which puts the type prefix in front of
    /// fixBind's result for the value.
    /// </summary>
    private static readonly string FixedValueInterpolation = $"${{{GetTypeChar}(value)}}${{fixBind(value)}}";
    
    private static JSEmit Js { get; } = JSEmit.Instance;

    /// <summary>
    /// The body order matters. The local functions are declared first so the traps can call saveVar
    /// and readVar. this.cache is created before c aliases it. The proxy is built last and
    /// returned, so `new StateManager(...)` yields the proxy instead of the bare object, because a
    /// constructor that returns an object replaces this.
    /// </summary>
    public static JSStat EmitStateManagerFunction()
    {
        var body = Js.Block(new JSStat[]
        {
            EmitGetTypeCharFunction(),
            EmitDeserializeFunction(),
            EmitSaveVarFunction(),
            EmitReadVarFunction(),
            EmitSaveStateFunction(),
            EmitInitializeCache(),
            EmitAssignCache(),
            EmitProxy(),
            EmitReturnProxy()
        });
        var name = Js.Ident(StateManager);
        var args = Js.ParamList(Js.Param(PackageName), Js.Param(KeepInCache));
        return Js.ExpressionStat(
            Js.FunctionExpr(false, name, args, body), true);
    }

    public static void AddPackageVariablesHelper(OraToJsContext context, HashSet<string> packagesUsedForVariables,
        IdentifierConverter identConverter)
    {
        // With a null or empty set nothing is added, so the StateManager helper only appears in
        // output that uses package variables.
        if (packagesUsedForVariables == null || packagesUsedForVariables?.Count <= 0)
        {
            return;
        }

        context.HelpersManager.AddHelperStatement(EmitStateManagerFunction(), false);

        foreach (var packageName in packagesUsedForVariables)
        {
            // The fixed name serves as both the JavaScript variable and the packageName argument,
            // so database keys start with the same name the code uses.
            var fixedPackageName =
                OraPackageVariablesTransformationUtils.FixPackageName(identConverter, packageName);
            // keepInCache is passed as true here, so setter writes stay in the cache until
            // saveState is called.
            var newObjectStat = Js.NewObject(Js.SingleAccess(StateManager),
                Js.ArgList(
                    Js.Literal(fixedPackageName),
                    Js.Literal(true)));

            var packageVariableDeclaration =
                Js.VarStat(Js.VarDeclarator(fixedPackageName, newObjectStat));
            context.HelpersManager.AddHelperStatement(packageVariableDeclaration, false);
        }
    }

    /// <summary>
    /// Returns one `&lt;package&gt;.saveState()` call per package, or an empty list for null or
    /// empty input. These calls write out the values that the setter kept only in the cache.
    /// </summary>
    public static List<JSStat> GetSaveStatePackageVariablesStatement(HashSet<string> packagesUsedForVariables,
        IdentifierConverter identConverter)
    {
        var ret = new List<JSStat>();
        if (packagesUsedForVariables != null && packagesUsedForVariables.Any())
        {
            foreach (var packageName in packagesUsedForVariables)
            {
                var fixedPackageName =
                    OraPackageVariablesTransformationUtils.FixPackageName(identConverter, packageName);
                var expStat = Js.ExpressionStat(
                    Js
                        .Call(Js.ExprMemberAccess(Js.SingleAccess(fixedPackageName),
                            Js.Ident(SaveState)))
                );
                ret.Add(expStat);
            }
        }

        return ret;
    }


    /// <summary>
    /// The emitted test order is instanceof Date → "&amp;", typeof "number" → "#", IS_NULL → "~",
    /// and anything else → "$". The chain is built inside out, so the innermost null test is
    /// created first and wrapped by each later test.
    /// </summary>
    private static JSStat EmitGetTypeCharFunction()
    {
        var argAcc = Js.SingleAccess("arg");
        var fnDec = Js.Ident(GetTypeChar);
        var paramList = Js.ParamList(Js.Param("arg"));

        var returnTilde = Js.Block(new JSStat[]
        {
            Js.Return(Js.Literal("~")),
        });

        var testNull = Js.Call(Js.SingleAccess("IS_NULL"), argAcc);

        var returnBlock = Js.Block(new JSStat[]
        {
            Js.Return(Js.Literal("$")),
        });

        var notNullIf = Js.If(testNull, returnTilde, Js.Else(returnBlock));

        // "Number".ToLower() gives "number", which is the string typeof returns for numeric
        // values.
        var testNumber = Js.Eql(Js.TypeOf(argAcc), Js.Literal("Number".ToLower()));

        var returnBlock2 = Js.Block(new JSStat[]
        {
            Js.Return(Js.Literal("#")),
        });

        var typeofNumberIf = Js.If(testNumber, returnBlock2, Js.Else(notNullIf));

        var isDateGuard = Js.InstanceOf(argAcc, Js.SingleAccess("Date"));

        var returnBlock3 = Js.Block(new JSStat[]
        {
            Js.Return(Js.Literal("&")),
        });

        var isDateIf = Js.If(isDateGuard, returnBlock3, Js.Else(typeofNumberIf));

        var body = Js.Block(isDateIf);

        return Js.ExpressionStat(Js.FunctionExpr(false, fnDec, paramList, body));
    }

    /// <summary>
    /// deserialize reverses the tagging: the first character is the prefix and substr(1) is the
    /// payload. For example, "#12.5" becomes parseFloat("12.5") = 12.5, "$abc" becomes "abc",
    /// "&amp;…" becomes new Date(payload) and "~" becomes undefined.
    /// </summary>
    private static JSStat EmitDeserializeFunction()
    {
        var argAcc = Js.SingleAccess("arg");
        var restAcc = Js.SingleAccess(Rest);
        var undefinedAcc = Js.SingleAccess("undefined");

        // A null read maps to undefined. The proxy getter treats an undefined cached value as not
        // loaded, so it queries again on the next access.
        var returnUndefinedIf = Js.If(Js.ExactEql(argAcc, Js.Null()), Js.Return(undefinedAcc));

        var prefixDec = Js.VarStat(VarDeclarationKeyword.Let,
            Js.VarDeclarator(Prefix, Js.ExprElementAccess(argAcc, Js.Literal(0))));
        var restDec = Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(Rest,
            Js.Call(Js.ExprMemberAccess(argAcc, Js.Ident("substr")), Js.Literal(1))));

        var dateSwitchSection = Js.SwitchSection(
            Js.Literal("&"),
            Js.Return(Js.NewObject(Js.SingleAccess("Date"), Js.ArgList(restAcc))));

        var numberSwitchSection = Js.SwitchSection(
            Js.Literal("#"),
            Js.Return(Js.Call(Js.SingleAccess("parseFloat"), Js.ArgList(restAcc))));

        var stringSwitchSection = Js.SwitchSection(
            Js.Literal("$"),
            Js.Return(restAcc));

        var nullSwitchSection = Js.SwitchSection(
            Js.Literal("~"),
            Js.Return(undefinedAcc));

        // A string whose first character is no known prefix is returned whole, prefix included.
        var defaultSwitchSection = Js.SwitchSection(
            Sequence.Create((JSSwitchLabel)Js.DefaultCase()),
            Sequence.Create((JSStat)Js.Return(argAcc)));

        var switchStat = Js.Switch(Js.SingleAccess(Prefix),
            dateSwitchSection, numberSwitchSection, stringSwitchSection, nullSwitchSection,
            defaultSwitchSection);

        var body = Js.Block(returnUndefinedIf, prefixDec, restDec, switchStat);

        var paramList = Js.ParamList(Js.Param("arg"));

        var fnDec = Js.Ident(Deserialize);

        return Js.ExpressionStat(Js.FunctionExpr(false, fnDec, paramList, body));
    }

    /// <summary>
    /// For example, with packageName "pkg", saveVar("x", 7) sends "pkg.x" and "#" followed by
    /// fixBind(7) to SETVARIABLE.
    /// </summary>
    private static JSStat EmitSaveVarFunction()
    {
        var packageNameDec =
            Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(VarPackageName,
                Js.Literal(PackageVariableNameInterpolation, QuoteType.BackTick)));

        var fixedDec =
            Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(FixedValue,
                Js.Literal(FixedValueInterpolation, QuoteType.BackTick)));

        var execArgs = new List<JSExpr>
        {
            Js.Literal(SetVariableStatement),
            Js.ArrayLiteral(
                Js.SingleAccess(VarPackageName),
                Js.SingleAccess(FixedValue))
        };

        var call = Js.ExpressionStat(OraExecHelperGenerator.Instance.EmitExecStatement(execArgs, null), true);

        var body = Js.Block(packageNameDec, fixedDec, call);

        var paramList = Js.ParamList(Js.Param(VarName), Js.Param("value"));

        var fnDec = Js.Ident(SaveVar);

        return Js.ExpressionStat(Js.FunctionExpr(false, fnDec, paramList, body));
    }

    /// <summary>
    /// readVar takes element 0 of the exec result and passes it to deserialize, so the proxy gets
    /// back the value's original type.
    /// </summary>
    private static JSStat EmitReadVarFunction()
    {
        var packageNameDec =
            Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(VarPackageName,
                Js.Literal(PackageVariableNameInterpolation, QuoteType.BackTick)));

        var execArgs = new List<JSExpr>
        {
            Js.Literal(GetVariableStatement),
            Js.ArrayLiteral(Js.SingleAccess(VarPackageName))
        };

        var pcall = OraExecHelperGenerator.Instance.EmitExecStatement(execArgs, null);

        var call = Js.ExprElementAccess(pcall, Js.Literal(0));

        var returnStat = Js.Return(
            Js.Call(Js.SingleAccess(Deserialize), Js.ArgList(call)));

        var body = Js.Block(packageNameDec, returnStat);

        var paramList = Js.ParamList(Js.Param(VarName));

        var fnDec = Js.Ident(ReadVar);

        return Js.ExpressionStat(Js.FunctionExpr(false, fnDec, paramList, body));
    }

    /// <summary>
    /// saveState calls saveVar for each key in Object.keys(this.cache). It is a plain function, so
    /// this is the receiver. Called as pkg.saveState(), the receiver is the proxy, and the proxy's
    /// get trap forwards cache and saveState to the target through Reflect.get because both are
    /// truthy there.
    /// </summary>
    private static JSStat EmitSaveStateFunction()
    {
        var keys = Js.SingleAccess("keys");

        var keyAcc = Js.SingleAccess(Key);

        var getKeysCall =
            Js.Call(Js.ExprMemberAccess(Js.SingleAccess("Object"), Js.Ident("keys")), EmitThisCache());

        var keysDec =
            Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator("keys", Js.VarInit(getKeysCall)));

        // The loop variable has no initializer because it is the binding of `for (let key of
        // keys)`.
        var iteratorDec = Js.VarDeclarator(Key, null);

        var saveCall = Js.ExpressionStat(Js.Call(Js.SingleAccess(SaveVar), keyAcc,
            Js.ExprElementAccess(EmitThisCache(), keyAcc)), true);

        var body = Js.Block(saveCall);

        var statement = Js.ForVarOf(VarDeclarationKeyword.Let, iteratorDec, keys, body);

        var b = Js.Block(keysDec, statement);
        var l = Js.ParamList();

        var fn = Js.FunctionExpr(l, b);

        var get = Js.Assign(Js.ExprMemberAccess(Js.This(), Js.Ident(SaveState)), fn);

        return Js.ExpressionStat(get);
    }

    /// <summary>
    /// Each StateManager instance gets its own empty cache object.
    /// </summary>
    private static JSStat EmitInitializeCache()
    {
        var newObject = Js.NewObject(Js.SingleAccess("Object"), Js.ArgList());
        var assign = Js.Assign(EmitThisCache(), newObject);
        return Js.ExpressionStat(assign, true);
    }

    private static JSExpr EmitThisCache()
    {
        var cache = Js.ExprMemberAccess(Js.This(), Js.Ident(Cache));
        return cache;
    }

    /// <summary>
    /// The traps use c instead of this.cache because, inside a trap, this is the handler object.
    /// This statement must follow the cache initialization, or c would be undefined.
    /// </summary>
    private static JSStat EmitAssignCache()
    {
        return Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(C, EmitThisCache()));
    }

    private static JSStat EmitProxy()
    {
        // The proxy wraps the constructed object itself, so its real members (cache, saveState)
        // stay reachable through Reflect.get.
        var newProxy = Js.NewObject(Js.SingleAccess("Proxy"), Js.ArgList(Js.This(), EmitProxyObject()));

        return Js.VarStat(VarDeclarationKeyword.Let, Js.VarDeclarator(RsProxy, Js.VarInit(newProxy)));
    }

    private static JSExpr EmitProxyObject()
    {
        return Js.ObjectLiteral(
            EmitProxyGetter(),
            EmitProxySetter());
    }

    /// <summary>
    /// For a prop that is falsy on the target, the trap loads c[prop] via readVar only while it is
    /// undefined; `&amp;&amp;` short-circuits the assignment otherwise. It then returns c[prop].
    /// Every other prop is forwarded with Reflect.get(...arguments), which passes target, prop and
    /// receiver.
    /// </summary>
    private static JSPropertyAssignment EmitProxyGetter()
    {
        var ifNew = Js.Not(EmitAccessTargetProp());
        var notCProp = Js.ExactEql(EmitAccessCProp(), Js.SingleAccess("undefined"));
        var assinCProp = Js.Assign(EmitAccessCProp(),
            Js.Call(Js.SingleAccess(ReadVar), Js.SingleAccess("prop")));

        var updatEprop =
            Js.ExpressionStat(Js.And(notCProp, assinCProp), true);

        var returnCprop = Js.Return(EmitAccessCProp());
        var ifStat = Js.If(ifNew, Js.Block(updatEprop, returnCprop));

        var reflectGet = Js.Call(Js.ExprMemberAccess(Js.SingleAccess("Reflect"), Js.Ident("get")),
            Js.Spread(Js.SingleAccess("arguments")));

        var returnReflectGet = Js.Return(reflectGet);

        var paramList = Js.ParamList(Js.Param("target"), Js.Param("prop"), Js.Param("receiver"));

        var fnBody = Js.Block(ifStat, returnReflectGet);

        var fn = Js.FunctionExpr(paramList, fnBody);

        return Js.NameValuePropertyAssignment("get", fn);
    }

    /// <summary>
    /// A write to a prop that is truthy on the target is ignored, which protects cache and
    /// saveState. Otherwise the value goes into c, and saveVar writes it through at once only when
    /// keepInCache is falsy.
    /// </summary>
    private static JSPropertyAssignment EmitProxySetter()
    {
        var valueAcc = Js.SingleAccess("value");
        var ifNotAccessTargetProp = Js.If(EmitAccessTargetProp(), Js.Return(null));

        var assignToCProp = Js.ExpressionStat(Js.Assign(EmitAccessCProp(), valueAcc), true);

        var saveVarOp = Js.Call(Js.SingleAccess(SaveVar), Js.ArgList(Js.SingleAccess("prop"), valueAcc));

        var callSaveVar = Js.ExpressionStat(saveVarOp, true);

        var saveVarIf = Js.If(Js.Not(Js.SingleAccess(KeepInCache)), Js.Block(callSaveVar));

        var paramList = Js.ParamList(Js.Param("target"), Js.Param("prop"), Js.Param("value"));

        var fnBody = Js.Block(ifNotAccessTargetProp, assignToCProp, saveVarIf);

        var fn = Js.FunctionExpr(paramList, fnBody);

        return Js.NameValuePropertyAssignment("set", fn);
    }

    private static JSExpr EmitAccessTargetProp()
    {
        return Js.ExprElementAccess(Js.SingleAccess("target"), Js.SingleAccess("prop"));
    }

    private static JSExpr EmitAccessCProp()
    {
        return Js.ExprElementAccess(Js.SingleAccess("c"), Js.SingleAccess("prop"));
    }

    private static JSStat EmitReturnProxy()
    {
        // Returning the proxy from the constructor is what makes every package variable go through
        // the traps.
        return Js.Return(Js.SingleAccess(RsProxy));
    }
}
