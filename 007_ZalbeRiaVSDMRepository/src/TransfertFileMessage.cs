/*
 * WCF message contract for transferring a file: metadata, target name and extension travel as
 * headers that must be understood, and the content is streamed as the single body member.
 */
using System.IO;
using System.ServiceModel;

namespace ZalbeRia.VSDM.Repository
{
  [MessageContract]
  public class TransfertFileMessage
  {
    [MessageHeader(MustUnderstand = true)]
    public ModelInfo Metadata { get; set; }

    [MessageHeader(MustUnderstand = true)]
    public string TargetFileName { get; set; }

    [MessageHeader(MustUnderstand = true)]
    public string Extension { get; set; }

    [MessageBodyMember(Order = 1)]
    public Stream Data { get; set; }
  }
}
