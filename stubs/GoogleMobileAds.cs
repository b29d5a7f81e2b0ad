// Stand-in for the Google Mobile Ads plug-in: the game's ad classes import it and call nothing in it.
namespace GoogleMobileAds.Api
{
}
