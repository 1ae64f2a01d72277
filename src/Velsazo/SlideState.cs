/*
 * Enumerates three states of a slide: new, held and released.
 */
namespace Velsazo {
    public enum SlideState {
        NEW,
        HELD,
        RELEASED
    }
}
