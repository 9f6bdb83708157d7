// Stands in for SDKs and packages that the game's files only import with `using` and never call: DOTween
// (DG.Tweening), LitJson, GameAnalytics (GameAnalyticsSDK), Fyber (FyberPlugin), CASHFLOW_SDK, GoogleSheet2Unity,
// and namespaces of other products no code here declares (Security, Health, DataTypes, CWB.Core,
// Seltalio.Showerhead.Controller, ProjectPureBasketball.DataContainers, com.talsavia.signal).
// A namespace with no type does not reach another assembly, so each holds one internal marker class.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace LitJson { internal static class NamespaceMarker { } }
namespace GameAnalyticsSDK { internal static class NamespaceMarker { } }
namespace FyberPlugin { internal static class NamespaceMarker { } }
namespace CASHFLOW_SDK { internal static class NamespaceMarker { } }
namespace GoogleSheet2Unity { internal static class NamespaceMarker { } }
namespace Security { internal static class NamespaceMarker { } }
namespace Health { internal static class NamespaceMarker { } }
namespace DataTypes { internal static class NamespaceMarker { } }
namespace CWB.Core { internal static class NamespaceMarker { } }
namespace Seltalio.Showerhead.Controller { internal static class NamespaceMarker { } }
namespace ProjectPureBasketball.DataContainers { internal static class NamespaceMarker { } }
namespace com.talsavia.signal { internal static class NamespaceMarker { } }
