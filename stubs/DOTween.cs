// Stand-in for DOTween (not served by NuGet): TrafficAuto imports it and calls nothing.
namespace DG.Tweening {
	public static class DOTween { }
}
