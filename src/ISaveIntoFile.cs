/// <summary>
/// An object whose serializableData is written to and read from getFilePath() by
/// ISaveIntoFileExtension; a null path means it is not saved.
/// </summary>
public interface ISaveIntoFile {
	string getFilePath();
	object serializableData { get; set; }
}
