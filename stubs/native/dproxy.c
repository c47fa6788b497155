/*
 * Stand-in for the console's native plug-in proxy dproxy.dll (LoadTool, SetToolParent,
 * GetActions). Built as libdproxy.so, which Mono loads for "dproxy.dll". Each function only
 * passes its arguments to the managed handler that registered itself
 * (NativeStandIns.DProxyHandlers, registered by the stand-in Framework). Strings arrive as UTF-16.
 */
#include <stdint.h>

typedef intptr_t (*LoadToolHandler)(intptr_t hParent, intptr_t hMessageTarget, const uint16_t* pLibrary, const uint16_t* pPluginID);
typedef intptr_t (*SetToolParentHandler)(intptr_t hParent, intptr_t hMessageTarget, const uint16_t* pLibrary);
typedef intptr_t (*GetActionsHandler)(int32_t nActionsType, const uint16_t* pLibrary);

static LoadToolHandler s_pfnLoadTool;
static SetToolParentHandler s_pfnSetToolParent;
static GetActionsHandler s_pfnGetActions;

void RegisterDProxyHandlers(LoadToolHandler pfnLoadTool, SetToolParentHandler pfnSetToolParent,
    GetActionsHandler pfnGetActions)
{
    s_pfnLoadTool = pfnLoadTool;
    s_pfnSetToolParent = pfnSetToolParent;
    s_pfnGetActions = pfnGetActions;
}

intptr_t LoadTool(intptr_t hParent, intptr_t hMessageTarget, const uint16_t* pLibrary, const uint16_t* pPluginID)
{
    return s_pfnLoadTool ? s_pfnLoadTool(hParent, hMessageTarget, pLibrary, pPluginID) : 0;
}

intptr_t SetToolParent(intptr_t hParent, intptr_t hMessageTarget, const uint16_t* pLibrary)
{
    return s_pfnSetToolParent ? s_pfnSetToolParent(hParent, hMessageTarget, pLibrary) : 0;
}

intptr_t GetActions(int32_t nActionsType, const uint16_t* pLibrary)
{
    return s_pfnGetActions ? s_pfnGetActions(nActionsType, pLibrary) : 0;
}
