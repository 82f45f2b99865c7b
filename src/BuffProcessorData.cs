/// <summary>
/// Wraps one buff for processing; SilentPlacementBuff sets it to null when it absorbs a silence.
/// </summary>
public class BuffProcessorData {
    public IBuff buff;

    public BuffProcessorData(IBuff buff) {
        this.buff = buff;
    }
}
