/*
 * Builds recording configurations. Create wraps a required specific configuration in a new
 * RecordingConfiguration with a fresh identifier and logs before and after, and CreateCopy hands
 * copying to DeepCopy.
 */
namespace EvvaZa.Core
{
    public class RecordingConfigurationFactory : IRecordingConfigurationFactory
    {
        public IRecordingConfiguration Create(ISpecificRecordingConfiguration specificRecordingConfiguration)
        {
            // The constructor would accept null, after which ShouldCurrentlyRecord would always be
            // false, so null is rejected here.
            if (specificRecordingConfiguration == null)
                throw new System.ArgumentNullException(nameof(specificRecordingConfiguration));

            Logging.Debug($"{GetType().Name}.Create started - SpecificRecordingConfiguration: {specificRecordingConfiguration.GetType().Name}");
            var result = new RecordingConfiguration(specificRecordingConfiguration);
            Logging.Debug($"{GetType().Name}.Create completed - Created RecordingConfiguration with ID: {result.Identifier}");
            return result;
        }

        public IRecordingConfiguration CreateCopy(IRecordingConfiguration recordingConfiguration) => recordingConfiguration.DeepCopy();
    }
}
