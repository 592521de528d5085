// Stand-in for Noah 4's Himsa.Noah.Common: the data type and data format codes and the
// manufacturer record the business system reads. Codes 1, 15 and 16 are the ones the Module
// writes for audiograms and impedances.
namespace Himsa.Noah.Common
{
    public enum DATATYPEENUM
    {
        AUDIOGRAPH = 1, REM_LEFT, REM_RIGHT, HIT_LEFT, HIT_RIGHT, ERA_LEFT, ERA_RIGHT, DP_LEFT, DP_RIGHT,
        OAE_LEFT, OAE_RIGHT, CAE_LEFT, CAE_RIGHT, FITTING_LEFT, IMPEDANCE_LEFT = 15, IMPEDANCE_RIGHT = 16,
        FITTING_RIGHT, DPI_LEFT, DPI_RIGHT, DPO_LEFT, DPO_RIGHT, DP_MAPPING_LEFT, DP_MAPPING_RIGHT,
        LOUDNESS_SCALING_LEFT, LOUDNESS_SCALING_RIGHT, MCR_LEFT, MCR_RIGHT, NYS_LEFT, NYS_RIGHT,
        VIDEO_OTOSCOPY_LEFT, VIDEO_OTOSCOPY_RIGHT, OTHER_MEASUREMENT_LEFT, OTHER_MEASUREMENT_RIGHT,
        HEARINGINSTRUMENTSELECTION_LEFT, HEARINGINSTRUMENTSELECTION_RIGHT, REMOTE_CONTROL,
        HEARINGINSTRUMENTINFORMATION, OTHERFITTINGDATA_LEFT, OTHERFITTINGDATA_RIGHT, JOURNAL, NOTE,
        ORDERFORM, QUESTION, FILE, IK_EARMOLDSCANNED_LEFT, IK_EARMOLDSCANNED_RIGHT, VISIT
    }

    public enum DATAFORMATENUM
    {
        XMLV1 = 500, PDFV1 = 600, IMAGEV1 = 700, IMAGEV2 = 701
    }

    public class Manufacturer
    {
        public int Code { get; set; }
        public string Name { get; set; }
    }
}
