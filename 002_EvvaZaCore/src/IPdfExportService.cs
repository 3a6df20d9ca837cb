using System.Threading.Tasks;

namespace EvvaZa.Core;

public interface IPdfExportService
{
    Task ExportBuildingToPdf(Building building, string filePath, bool includeCameraDetails);

    Task ExportFloorToPdf(Floor floor, string filePath, bool includeCameraDetails);
}
