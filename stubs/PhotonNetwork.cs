// Stand-in for the game's network client (Photon.Pun): whether the host has joined a room.
namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        public static bool InRoom;
    }
}
