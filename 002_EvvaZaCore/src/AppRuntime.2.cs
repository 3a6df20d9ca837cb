/*
 * Keeps the application's width and height as observable properties and hands configuration
 * loading, undo, redo, reset and saving to the static AppDataFilePersistenceService, which owns
 * the cached persistence object. A plain load passes only the path. An encrypted load also passes
 * a SevenZipProcessor built from the clear-text password. Undo, reset and redo each act on the
 * current Configuration, while both save calls take no argument.
 */
using System.Runtime.Versioning;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public partial class AppRuntime : ObservableObject
{
    [ObservableProperty]
    private double _applicationWidth = 0;

    [ObservableProperty]
    private double _applicationHeight = 0;

    public void ClearCachedData() => AppDataFilePersistenceService.ClearPersistenceObjectCache();

    /// <summary>
    /// Builds a new list on each call, holding the runtime, secret-string and email converters in
    /// that order.
    /// </summary>
    private List<JsonConverter> GetRequiredJsonConverters()
    {
        return
        [
            new CustomIAppRuntimeConverter(),
            new CustomSecretStringConverter(),
            new CustomEmailConverter(),
        ];
    }

    /// <summary>
    /// Returns an empty list when the password or its Value is null; otherwise the list holds one
    /// encryption step whose SevenZipProcessor receives the clear-text password.
    /// </summary>
    private List<IFileProcessingInstruction> GetFileProcessingInstructions(SecretString? password = null)
    {
        List<IFileProcessingInstruction> syncInstructions = [];

        if (password is not null && password.Value is not null)
            syncInstructions.Add(new EncryptFileInstruction(new SevenZipProcessor(password.Value.GetClearTextValue())));

        return syncInstructions;
    }

    #region PersistenceObject Configuration

    public void ClearStatesAndLoadConfiguration(string filePath)
    {
        if (filePath is null)
            throw new ArgumentNullException(nameof(filePath));

        AppDataFilePersistenceService.InitializeOrLoadPersistenceObject<EvvaZa.Core.Configuration>(filePath);
    }
    public void ClearStatesAndLoadEncryptedConfiguration(FilePath filePath, SecretString password)
    {
        if (filePath is null)
            throw new ArgumentNullException(nameof(filePath));

        AppDataFilePersistenceService.InitializeOrLoadPersistenceObject<EvvaZa.Core.Configuration>(filePath, null, [new SevenZipProcessor(password.GetClearTextValue())]);
    }

    public void UndoPersistenceObject()
    {
        AppDataFilePersistenceService.Undo(Configuration);
    }

    public void ResetPersistenceObject()
    {
        AppDataFilePersistenceService.Reset(Configuration);
    }

    public void RedoPersistenceObject()
    {
        AppDataFilePersistenceService.Redo(Configuration);
    }

    public void SavePersistenceObjectState()
        => AppDataFilePersistenceService.SavePersistenceObjectState();

    public void SavePersistenceObjectStateImmediately()
        => AppDataFilePersistenceService.SavePersistenceObjectStateImmediately();

    #endregion
}
