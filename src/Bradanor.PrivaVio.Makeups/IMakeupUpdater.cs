/*
 * Internal contract whose single Update method takes an undo flag and a related-makeups flag.
 */
namespace Bradanor.PrivaVio.Makeups
{
    internal interface IMakeupUpdater
    {
        void Update(bool addUndo, bool updateRelatedMakeups);
    }
}
