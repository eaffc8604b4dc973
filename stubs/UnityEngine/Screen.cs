// Stand-in for Unity's Screen, written for this project: a fixed portrait 640x1136 screen
// (the size src's own comments work with: a canvas 2272 units tall is twice the screen height).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 640;
        public static int height => 1136;
    }
}
