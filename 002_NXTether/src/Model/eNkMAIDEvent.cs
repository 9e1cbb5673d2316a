namespace NXTether.Model
{
    /// <summary>
    /// Events that the camera layer reports to BellerioBase.HandleEvent.
    /// </summary>
    public enum eNkMAIDEvent
    {
        kNkMAIDEvent_ShootingStarted = 1,
        kNkMAIDEvent_ShootingFinished = 2,
        kNkMAIDEvent_RecordingStarted = 3,
        kNkMAIDEvent_RecordingStopped = 4
    }
}
