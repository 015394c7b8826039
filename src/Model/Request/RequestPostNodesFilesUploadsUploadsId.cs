/*
 * Builds one chunk of a file upload as a multipart/form-data body addressed by upload id. The
 * constructor keeps the chunk and its position in the file; GenerateChunkPackage then sets the
 * Content-Type and Content-Range headers on a WebClient and returns the framed bytes, so the
 * caller must send them through that same client.
 */
using System;
using System.Net;

using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostNodesFilesUploadsUploadsId : Abstract_Request
    {
        private byte[] chunk;
        private long alreadyUploadedBytes;
        private long fileSize;
        private string fileName;

        /// <summary>
        /// alreadyUploadedBytes is the chunk's offset in the whole file and fileSize the total
        /// length; both feed only the Content-Range header.
        /// </summary>
        public RequestPostNodesFilesUploadsUploadsId(string serverAddress, string uploadId, byte[] chunk, long alreadyUploadedBytes, long fileSize, string fileName)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix +  ApiPathConfig.api_nodes_files_uploads_uploadid_post + "/" + uploadId), "POST")
        {
            this.chunk = chunk;
            this.alreadyUploadedBytes = alreadyUploadedBytes;
            this.fileSize = fileSize;
            this.fileName = fileName;
        }

        /// <summary>
        /// Writes headers onto the client it is given and returns the body, so the returned bytes
        /// match only requests sent through that client.
        /// </summary>
        public byte[] GenerateChunkPackage(WebClient client)
        {
            // The boundary comes from the current tick count in hex and is reused in the
            // Content-Type header, the part header and the trailer so all three agree.
            String boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

            // set header for binary stream
            client.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
            // The chunk's range is reported against the total file size, with an inclusive end:
            // 400 bytes at offset 0 of 1000 are "bytes 0-399/1000".
            client.Headers.Add("Content-Range", "bytes " + this.alreadyUploadedBytes + "-" + (this.alreadyUploadedBytes + this.chunk.Length - 1) + "/" + this.fileSize);

            // Part header and trailer are encoded with the client's own encoding, so a file name
            // outside that encoding's range may not round-trip.
            byte[] boundaryBytes = client.Encoding.GetBytes(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\n\r\n", boundary, this.fileName));
            byte[] trailer = client.Encoding.GetBytes("\r\n--" + boundary + "--");

            // Sized for header, chunk and trailer exactly; with a 30-byte header, a 400-byte chunk
            // and a 40-byte trailer the buffer holds 470 bytes.
            byte[] totalByte = new byte[chunk.Length + boundaryBytes.Length + trailer.Length];

            // copy bytes to single array
            System.Buffer.BlockCopy(boundaryBytes, 0, totalByte, 0, boundaryBytes.Length);
            // The chunk goes right after the part header and the trailer after the chunk; the
            // offsets must follow that order or the multipart framing breaks.
            System.Buffer.BlockCopy(chunk, 0, totalByte, boundaryBytes.Length, chunk.Length);
            System.Buffer.BlockCopy(trailer, 0, totalByte, (boundaryBytes.Length + chunk.Length), trailer.Length);

            return totalByte;
        }
    }
}
