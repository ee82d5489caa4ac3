<%@ WebService Language="C#" Class="Candle.Repository.RepositoryFileService, Candle.Repository" %>
