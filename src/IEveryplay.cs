/// <summary>
/// Recording, sharing and metadata calls; Show's path argument is optional and defaults to null.
/// </summary>
public interface IEveryplay
{
	bool CanEnableEveryPlay { get; set; }

	bool IsRecordingSupported { get; }

	bool IsSupported { get; }

	void StartRecording();

	void StopRecording();

	void PauseRecording(bool isPause);

	void ShowSharingModal();

	void Show(string path = null);

	void SetMetadata(string key, object value);
}
