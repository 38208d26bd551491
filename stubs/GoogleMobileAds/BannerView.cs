// Stand-in for the ad SDK's banner: no ads are served here; Show and Hide only set whether it is shown.
namespace GoogleMobileAds.Api {
    public class BannerView {
        public bool shown;

        public void Show() => this.shown = true;

        public void Hide() => this.shown = false;
    }
}
