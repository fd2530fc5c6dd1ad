// Stand-in for the SDL2-CS bindings (namespace SDL2, class SDL): written from SoltaRix's callers; only the two types they use.
namespace SDL2
{
    /// <summary>
    /// The SDL2 types that SoltaRix names.
    /// </summary>
    public static class SDL
    {
        /// <summary>
        /// A point in renderer pixels.
        /// </summary>
        public struct SDL_Point
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// How a picture is mirrored when it is drawn.
        /// </summary>
        public enum SDL_RendererFlip
        {
            SDL_FLIP_NONE,
            SDL_FLIP_HORIZONTAL,
            SDL_FLIP_VERTICAL
        }
    }
}
