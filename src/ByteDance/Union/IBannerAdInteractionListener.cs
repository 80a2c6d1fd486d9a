/*
 * Callback contract for a shown banner ad's click and show events, each carrying an int type.
 */
namespace ByteDance.Union
{
	public interface IBannerAdInteractionListener
	{
		void OnAdClicked(int type);
		void OnAdShow(int type);
	}
}
