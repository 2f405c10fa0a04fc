/*
 * Declares an empty internal class whose only member is a parameterless constructor.
 */
namespace ConfigurationCard
{
    class pubilc
    {
        public pubilc()
        {
        }
    }
}
