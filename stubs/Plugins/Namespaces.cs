// Namespaces that the game's scripts import with `using` but from which they need no type (plugins-api.md,
// missing-project-types.md): a `using` of a namespace that exists nowhere is a compile error, so each is
// declared here with one small internal placeholder type. Nothing here stands in for a library's content.
namespace MAI2 { internal static class NamespacePlaceholder { } }             // AudioManager, CameraManager
namespace Fabric { internal static class NamespacePlaceholder { } }           // CommonMenu
namespace LUSC.Animation { internal static class NamespacePlaceholder { } }   // CommonMenu
namespace MiniJSON { internal static class NamespacePlaceholder { } }         // CommonMenu
namespace UI { internal static class NamespacePlaceholder { } }               // CommonMenu
namespace PathDataSample { internal static class NamespacePlaceholder { } }   // SaveDialogController
namespace Playgie { internal static class NamespacePlaceholder { } }          // SceneTitle
namespace Utility { internal static class NamespacePlaceholder { } }          // SeltabexStockButton, SeltabexStockAnimator
namespace SaveDataConstant { internal static class NamespacePlaceholder { } } // SceneCredit
namespace ExSpriteAnimation { internal static class NamespacePlaceholder { } } // BossStage
