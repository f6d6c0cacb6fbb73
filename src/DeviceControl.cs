/*
 * On start, drops to the lowest quality level and turns off an attached AmplifyColorEffect. It
 * does this when any one of three low-end thresholds is met: system memory, processor count or
 * graphics memory.
 */
using UnityEngine;

public class DeviceControl : MonoBehaviour
{
    public int MinMemorySizeForLowQuality = 1024;
    public int MinProcessorCountForLowQuality = 2;
    public int MinGraphicsMemoryForLowQuality = 180;

    void Start()
    {
        // Each test is inclusive, so with the defaults a device with exactly 1024 MB of system
        // memory counts as low-end.
        if (SystemInfo.systemMemorySize <= MinMemorySizeForLowQuality || SystemInfo.processorCount <= MinProcessorCountForLowQuality || SystemInfo.graphicsMemorySize <= MinGraphicsMemoryForLowQuality)
        {
            QualitySettings.SetQualityLevel(0);

            try
            {
                AmplifyColorEffect acEffect = GetComponent<AmplifyColorEffect>();

                if (acEffect != null)
                {
                    acEffect.enabled = false;
                }
            }
            catch
            {

                Debug.Log("Effectleri kapatirken hata olustu");
            }
        }
    }
}
