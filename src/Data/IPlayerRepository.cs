/*
 * Contract for reading the Player and writing it back to storage.
 */
namespace WordSlide.Data
{
    interface IPlayerRepository
    {
        Player GetPlayer();

        void SavePlayer(Player player);
    }
}
