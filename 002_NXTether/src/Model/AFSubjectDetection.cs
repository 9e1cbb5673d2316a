/*
 * Lists subject detection targets with implicit values 0 to 8, with None first.
 */
namespace NXTether.Model
{
    public enum AFSubjectDetection
    {
        None,
        Auto,
        Person,
        Animal,
        Vehicle,
        Bird,
        Airplane,
        Train,
        Fish
    }
}
