/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace GokeiList {
    public class GokeiList {
        public GokeiList() {
        }
    }
}
