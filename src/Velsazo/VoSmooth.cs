/*
 * Selects a smoothing mode: none, in-out, in, out or over.
 */
namespace Velsazo {
    public enum VoSmooth { 
        NONE,
        IN_OUT,
        IN,
        OUT,
        OVER
    }
}
