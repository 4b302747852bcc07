// Stand-in for the DOTween tweening library (not served by NuGet): the namespaces that
// Game0010.cs and Game0011.cs import. Nothing in them is called.
namespace DG.Tweening { public static class DOTween { } }
namespace DG.Tweening.Core { public class TweenerCore { } }
namespace DG.Tweening.Plugins.Core { public interface ITweenPlugin { } }
namespace DG.Tweening.Core.Easing { public static class EaseManager { } }
